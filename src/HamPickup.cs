using UnityEngine;

public class HamPickup : MonoBehaviour {
	public AudioClip ac;
	public GameObject gj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// The clip plays on its own temporary source, so hiding this object does not cut it off.
	/// </summary>
	void OnTriggerEnter(){
		AudioSource.PlayClipAtPoint(ac, Camera.main.transform.position);
		gameObject.SetActive(false);
		gj.SetActive(true);
	}

}
