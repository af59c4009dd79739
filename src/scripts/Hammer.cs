using UnityEngine;

public class Hammer : MonoBehaviour {
	public AudioClip ac;
	public GameObject gj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// E must be pressed while inside the trigger.
	/// </summary>
	void OnTriggerStay(){
		if(Input.GetKeyDown(KeyCode.E)){
			// The sound still plays after this object is hidden.
			AudioSource.PlayClipAtPoint(ac, Camera.main.transform.position);
			gj.SetActive(true);
			gameObject.SetActive(false);
		}
	}
}
