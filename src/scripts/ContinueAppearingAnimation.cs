/*
 * Lowers the material's alpha by 1 at start and, after something enters the trigger, raises it 3
 * per second until it reaches 1, then disables this script.
 */
using UnityEngine;

public class ContinueAppearingAnimation : MonoBehaviour 
{
	bool b_start_animation;

	void Start() 
	{
		Color tmp_color = renderer.material.color;
		tmp_color.a -= 1.0f;
		renderer.material.color = tmp_color;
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
			enabled = false;
		}
	}

	void OnTriggerEnter()
	{
		b_start_animation = true;
	}
}
