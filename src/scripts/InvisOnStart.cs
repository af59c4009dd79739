/*
 * Hides the renderer once at start; the object itself stays active.
 */
using UnityEngine;

public class InvisOnStart : MonoBehaviour 
{
	void Start() 
	{
		renderer.enabled = false;
	}
	
	void Update() 
	{
	
	}
}
