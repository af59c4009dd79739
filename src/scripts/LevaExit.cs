/*
 * When E is pressed while something is in the trigger, plays the lever's Action animation and two
 * clips at the camera, and deactivates cinema, screen and door.
 */
using UnityEngine;

public class LevaExit : MonoBehaviour {
	public GameObject cinema, screen, door;
	public AudioClip ac, lev;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(){
		if(Input.GetKeyDown(KeyCode.E)){
		gameObject.GetComponent<Animator>().Play("Action");
		AudioSource.PlayClipAtPoint(lev, Camera.main.transform.position);
		cinema.SetActive(false);
		AudioSource.PlayClipAtPoint(ac, Camera.main.transform.position);
		screen.SetActive(false);
		door.SetActive(false);
		}
	}
}
