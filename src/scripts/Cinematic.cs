/*
 * While something stays in this trigger and X is pressed, moves view and audio from FirstCamera to
 * cam, starts cam's animation, hides the Player-tagged object and this trigger, and activates gj2.
 */
using UnityEngine;

public class Cinematic : MonoBehaviour 
{
	public GameObject gj1, gj2, cam;

	void Start ()
	{

	}
	
	void Update ()
	{

	}

	void OnTriggerStay(){
		if(Input.GetKeyDown(KeyCode.X))
		{
			cam.camera.enabled = true;
			gameObject.SetActive(false);
			GameObject.Find("FirstCamera").camera.enabled = false;
			GameObject.Find("FirstCamera").GetComponent<AudioListener>().enabled = false;
			GameObject.FindGameObjectWithTag("Player").SetActive(false);
			cam.GetComponent<Animator>().enabled = true;
			cam.GetComponent<AudioListener>().enabled = true;
			gj2.SetActive(true);
		}
	}
}
