using UnityEngine;
using System.Collections;

public class TristeSpawner : MonoBehaviour {
	public GameObject gj;
	public AudioClip ac;
	private bool b_lock = false;

	// Use this for initialization
	void Start () {
	
	}

	IEnumerator spawn(){
		// Started every frame; the lock allows one spawn every 30 s, the first on the first frame.
		if(!b_lock){
			b_lock = true;
			Instantiate(gj);
			AudioSource.PlayClipAtPoint(ac, Camera.main.transform.position);
			yield return new WaitForSeconds(30f);
			b_lock = false;
		}
	}

	// Update is called once per frame
	void Update () {
		StartCoroutine(spawn());
	}
}
