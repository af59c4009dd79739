using UnityEngine;

public class NEWOPTX : MonoBehaviour {
	public GameObject light, next;
	public GameObject hidden_light;
	private int counter = 0;
	public AudioClip ac;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(){
		// counter never resets, so only the third entry triggers.
		counter++;
		if(counter == 3){
			AudioSource.PlayClipAtPoint(ac, Camera.main.transform.position);
			light.SetActive(false);
			next.SetActive(false);
			hidden_light.SetActive(true);
		}
	}

}
