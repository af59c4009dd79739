/*
 * Destroys this object when an activate message arrives.
 */
using UnityEngine;

public class DoorScript : MonoBehaviour 
{
	private void activate()
	{
		Destroy(gameObject);
	}
}
