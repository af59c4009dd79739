/*
 * Pressing E in the trigger animates the lever, plays a clip and shows screen for five seconds; Q,
 * pressed in the trigger while screen is active, activates next.
 */
using UnityEngine;
using System.Collections;

public class LevaOpzioni : MonoBehaviour {
	public GameObject screen;
	public GameObject next;
	public AudioClip ac;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	IEnumerator anif(){
		yield return new WaitForSeconds(5f);
		screen.SetActive(false);
	}

	void OnTriggerStay(){
		if(Input.GetKeyDown(KeyCode.E)){
			gameObject.GetComponent<Animator>().Play("Action");
			AudioSource.PlayClipAtPoint(ac, Camera.main.transform.position);
			screen.SetActive(true);
			StartCoroutine(anif());
		}		

		if(Input.GetKeyDown(KeyCode.Q) && screen.activeSelf)
			next.SetActive(true);
	}
}
