/*
 * Shows a random number from 0 to 999 on the child text mesh and, every five seconds, may add a
 * random phrase under it for that window.
 */
using UnityEngine;
using System.Collections;

public class Cucciofelice : MonoBehaviour {
	private bool b_lock = false;
	private int numbah;
	private TextMesh txt;
	private string[] phrases = {"The Developer loves you!",
						"I'm going to play forever!",
						"I can't wait to start the game!",
						"Besides, even if I die, I'll just respawn!",
						"I'm Revo! Are you Revo, too?",
						"What's Game Over? Never heard of it.",
						"Let me in! Let me in!",
						"Do you believe in the Developer?",
						"Am I gonna win?"};

	// Use this for initialization
	void Start () {
		numbah = Random.Range(0, 1000);
		txt = gameObject.GetComponentInChildren<TextMesh>();
		txt.text = numbah.ToString();
	}

	IEnumerator convoChance()
	{
		if(!b_lock){
			b_lock = true;
		// Random.Range(0, 100) yields 0 to 99, so only 51 to 99 pass: a 49 in 100 chance per
		// window.
		if(Random.Range(0, 100) > 50)
		{
			txt.text = numbah.ToString() + "\n\n" + phrases[Random.Range(0, phrases.Length)];
		}
		yield return new WaitForSeconds(5.0f);
		txt.text = numbah.ToString();
		b_lock = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// b_lock in convoChance makes the coroutines started on each frame exit at once while a
		// window is open.
		StartCoroutine(convoChance());
	}
}
