using UnityEngine;

public class RevoApproach : MonoBehaviour {
	public GameObject original;
	public GameObject updae;
	private float time_elapsed = 0;
	private float partial_time = 14f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// 14 s at 1.2 units/s moves about 16.8 units.
		if(time_elapsed <= partial_time){
			transform.localPosition += transform.forward * 1.2f * Time.deltaTime;
			time_elapsed += Time.deltaTime;
		}
		else{
			// Keeps running every frame after the time is up.
			original.SetActive(false);
			updae.SetActive(true);
		}
	}
}
