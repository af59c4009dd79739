using UnityEngine;

public class PERMASTUFF : MonoBehaviour {
	public AudioClip ac;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Each press starts a new overlapping playback.
		if(Input.GetKeyDown(KeyCode.Q))
			AudioSource.PlayClipAtPoint(ac, Camera.main.transform.position);
	}
}
