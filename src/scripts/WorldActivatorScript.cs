/*
 * Sends activate to linked_object_ when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class WorldActivatorScript : MonoBehaviour 
{
	public GameObject linked_object_;

	void OnTriggerEnter(Collider _other) 
	{
		if(_other.tag == "Player" && linked_object_ != null)
		{
			linked_object_.SendMessage("activate");
		}
	}
}
