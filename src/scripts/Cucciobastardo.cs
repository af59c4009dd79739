/*
 * Shows a random number from 0 to 999 on the child text and, in each five-second window, a random
 * phrase under it with a 49 in 100 chance. Non-special ones drift after their first animation
 * cycle and are destroyed after 30 to 40 seconds.
 */
using UnityEngine;
using System.Collections;

public class Cucciobastardo : MonoBehaviour {
	private bool b_lock = false;
	public bool b_is_special;
	private int numbah;
	private TextMesh txt;
	private Vector3 step;
	private string[] phrases = {"...",
						"Do you believe in the Developer?",
						"He's watching.",
						"Are we dead? Is the game really over?",
						"The Developer doesn't love me.",
						"I thought I would have been playing forever.",
						"Why did I die? I should've not died. I'm so stupid.",
						"What do we do now?",
						"I want to get out!",
						"We're all Revo. I'm not unique."};

	// Use this for initialization
	void Start () {
		numbah = Random.Range(0, 1000);
		txt = gameObject.GetComponentInChildren<TextMesh>();
		txt.text = numbah.ToString();

		step = new Vector3(Random.Range(-3, 4), 0, Random.Range(-3, 4));

		if(!b_is_special)
			Destroy(gameObject, Random.Range(30, 41));
	}

	IEnumerator convoChance()
	{
		if(!b_lock){
			b_lock = true;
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
		StartCoroutine(convoChance());
		if(!b_is_special)
		{
			Animator a = gameObject.GetComponent<Animator>();

			if(a.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
			{
				// Lerp to position + step by deltaTime adds step × deltaTime, so the object moves
				// step units per second, each component an integer from -3 to 3.
				transform.position = Vector3.Lerp(transform.position, transform.position + step, Time.deltaTime);
			}
		}

	}
}
