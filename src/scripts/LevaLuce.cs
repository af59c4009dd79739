using UnityEngine;

public class LevaLuce : MonoBehaviour {
	public GameObject next, next_light;
	public AudioClip ac;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(){
		if(Input.GetKeyDown(KeyCode.E)){
			next.SetActive(true);
			next_light.SetActive(true);
			AudioSource.PlayClipAtPoint(ac, Camera.main.transform.position);
			gameObject.GetComponent<Animator>().Play("Action");
		}
	}
}
