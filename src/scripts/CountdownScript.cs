/*
 * Fades in after a trigger entry, then counts down once per second, swapping the mesh from
 * meshes[8] down to meshes[0], so meshes needs at least nine entries. One second after meshes[0],
 * plus two more seconds, it shows the renderers in to_appear_ and destroys to_destroy_ and itself.
 */
using UnityEngine;
using System.Collections;

public class CountdownScript : MonoBehaviour 
{
	bool b_start_animation;
	bool b_start_countdown = false;
	bool b_lock = false;
	int current_countdown = 9;
	public GameObject to_destroy_;
	public GameObject[] to_appear_;
	public Mesh[] meshes;

	void Start() 
	{
		Color tmp_color = renderer.material.color;
		tmp_color.a--;
		renderer.material.color = tmp_color;
	}

	IEnumerator animf()
	{
		// Held through the whole run, waits included, so Update starts only one animf at a time.
		b_lock = true;

		yield return new WaitForSeconds(1.0f);

		current_countdown--;

		if(current_countdown > -1)
		{
			gameObject.GetComponent<MeshFilter>().mesh = meshes[current_countdown];
		}
		else
		{
			yield return new WaitForSeconds(2.0f);

			foreach(GameObject gj in to_appear_)
				gj.renderer.enabled = true;

			Destroy(to_destroy_);
			Destroy(gameObject);
		}

		b_lock = false;

	}
	
	void Update() 
	{
		Color tmp_color = renderer.material.color;

		if(b_start_animation)
		{
			tmp_color.a += 3.0f * Time.deltaTime;
			gameObject.renderer.material.color = tmp_color;
		}

		if(tmp_color.a >= 1.0f)
		{
			b_start_animation = false;
			b_start_countdown = true;
		}

		if(b_start_countdown && !b_lock)
		{
			StartCoroutine(animf());
		}
	}

	void OnTriggerEnter()
	{
		b_start_animation = true;
	}
}
