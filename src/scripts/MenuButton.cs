using UnityEngine;
using System.Collections;

public class MenuButton : MonoBehaviour {
	public GameObject next;
	public AudioClip ac;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// The 1 s delay lets the Push animation play before the swap.
	/// </summary>
	IEnumerator corot(){
		yield return new WaitForSeconds(1f);
		next.SetActive(true);
		gameObject.SetActive(false);
	}

	void OnTriggerEnter(){
		gameObject.GetComponent<Animator>().Play("Push");
		AudioSource.PlayClipAtPoint(ac, Camera.main.transform.position);
		// Each new trigger entry starts another delayed swap.
		StartCoroutine(corot());
	}

}
