/*
 * The first E press inside the trigger shows cinema and starts its movie texture looping; each
 * later press activates next and next2 and spawns another copy of gj. Every press plays the lever
 * animation and clip.
 */
using UnityEngine;

public class LevaMenuNewGame : MonoBehaviour {
	public GameObject cinema;
	public GameObject gj;
	private int count;
	public AudioClip ac;
	public GameObject next, next2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(){
		if(Input.GetKeyDown(KeyCode.E)){
		gameObject.GetComponent<Animator>().Play("Action");
		AudioSource.PlayClipAtPoint(ac, Camera.main.transform.position);
		if(count == 0){
			count++;
			cinema.SetActive(true);
			MovieTexture movie = (MovieTexture) cinema.renderer.material.mainTexture;
			movie.loop = true;
			movie.Play();
		}
		else{
			next.SetActive(true);
			next2.SetActive(true);
			Instantiate(gj);
		}
		}
	}
}
