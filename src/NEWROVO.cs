/*
 * Walks the object forward for about 6.4 seconds, then lets each X press play a strike animation
 * and, 1.5 seconds later, a clip from colpi, with about a second between strikes. After the third
 * strike, finalScene switches view and audio from the object named SecondCamera to cam, swaps
 * poster for muro and plays final five seconds later.
 */
using UnityEngine;
using System.Collections;

public class NEWROVO : MonoBehaviour {
	public GameObject poster, muro, cam;
	public AudioClip[] colpi;
	public AudioClip final;
	public AudioSource mine;

	private float time_elapsed = 0;
	private float partial_time = 6.4f;
	private int count = 0;
	private float needed = 1f;
	private float user_elapsed = 2f, waited, timeneed = 0;

	// Use this for initialization
	void Start () {
		GetComponent<Animator>().Play("Idle");
	}

	IEnumerator playAfter(float time, AudioClip clip){
		yield return new WaitForSeconds(time);
			AudioSource.PlayClipAtPoint(clip, new Vector3(25, 4, 4));
	}
	
	// Update is called once per frame
	void Update () {
		if(count <= 3){
		if(time_elapsed <= partial_time){
			transform.localPosition += transform.forward * 1.2f * Time.deltaTime;
			time_elapsed += Time.deltaTime;
		}
		else{
			if(user_elapsed >= needed && Input.GetKeyDown(KeyCode.X)){
				GetComponent<Animator>().Play("SBAM");
				StartCoroutine(playAfter(1.5f, colpi[count]));
				user_elapsed = 0;
				count++;
			}
			else
				user_elapsed += Time.deltaTime;
		}
		// Checked in the same frame as the third strike, so only colpi[0] to colpi[2] are used;
		// raising count to 4 stops all further Update work.
		if(count == 3){
			StartCoroutine(finalScene());
			count++;
		}
		}
	}

	IEnumerator finalScene(){
		yield return new WaitForSeconds(1.4f);
		GameObject.Find("SecondCamera").GetComponent<AudioListener>().enabled = false;
		GameObject.Find("SecondCamera").camera.enabled = false;
		GameObject.Find("SecondCamera").GetComponent<Animator>().enabled = false;
		cam.camera.enabled = true;
		cam.GetComponent<AudioListener>().enabled = true;
		poster.SetActive(false);
		muro.SetActive(true);
		yield return new WaitForSeconds(5f);
		AudioSource.PlayClipAtPoint(final, new Vector3(25, 4, 4));
	}
}
