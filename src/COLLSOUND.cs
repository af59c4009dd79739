using UnityEngine;

public class COLLSOUND : MonoBehaviour {
	public AudioClip ac;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Plays on every collision, at the main camera's position so it is always heard.
	/// </summary>
	void OnCollisionEnter(){
		AudioSource.PlayClipAtPoint(ac, Camera.main.transform.position);
	}
}
