/*
 * Advances through phrases on the child text by key presses made inside the trigger; after the
 * last one it activates spawner and cinema, hides both levers and destroys itself.
 */
using UnityEngine;

public class Pazzo : MonoBehaviour {
	public GameObject cinema, spawner,
						leva1, leva2;
	private int counter = 0;
	private string[] phrases = {"Psst...",
						"Are you Revo? Of course you are! We all are!",
						"But you... You're different. Hahah!",
						"Look. You know it, I know it: we need to get out.",
						"I need your help and you need mine, okay?",
						"I said... Okay? Did you hear me?",
						"Oh, you can't talk! Hahah! I see...",
						"Try pressing B.",
						"Uh... No, that was weird. Press Q instead.",
						"Hahah! YES! Your voice... That's the KEY we need.",
						"What was I saying now? Ah, yes!",
						"The Dev. The Dev will be very angry, be alert.",
						"You will have to go back and... Change stuff.",
						"Make it hard, y'know? Make it hard, Revo...",
						"Wait... Oh, no! The Dev...",
						"HE CAUGHT ME!"};

	// Use this for initialization
	void Start () {
		GetComponent<Animator>().Play("Idle");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerStay(){
		// phrases[7] asks for B and phrases[8] for Q, so those two indices advance only on their
		// key; every other index advances on E.
		if(counter == 7 && Input.GetKeyDown(KeyCode.B))
			counter++;

		if(counter == 8 && Input.GetKeyDown(KeyCode.Q))
			counter++;

		if(counter != 7 && counter != 8 && Input.GetKeyDown(KeyCode.E))
			counter++;

		// With 16 phrases, index 15 is the last shown; the next E press takes counter to 16 and
		// ends the exchange.
		if(counter > 15){
			spawner.SetActive(true);
			cinema.SetActive(true);
			leva1.SetActive(false);
			leva2.SetActive(false);
			Destroy(gameObject);
		}
		else
			gameObject.GetComponentInChildren<TextMesh>().text = phrases[counter];
	}

}
