// The host's part: builds the talk with Pazzo from the game's scripts and runs its frames.
using System;
using UnityEngine;

class Program {
	static void Main() {
		// Tagged MainCamera so that Camera.main finds it.
		var cam = new GameObject("FirstCamera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 1.7f, 0);

		var player = new GameObject("Revo") { tag = "Player" };
		player.AddComponent<PERMASTUFF>().ac = new AudioClip { name = "voice" };

		// Template for the sad clones: kept inactive, so the engine never runs its own scripts,
		// while Instantiate's copy, named Triste(Clone), is active.
		var sad = new GameObject("Triste");
		sad.AddComponent<Cucciobastardo>();
		sad.AddComponent<TextMesh>();
		sad.AddComponent<Animator>();
		sad.SetActive(false);

		var spawner = new GameObject("Spawner");
		var ts = spawner.AddComponent<TristeSpawner>();
		ts.gj = sad;
		ts.ac = new AudioClip { name = "spawn" };
		// The spawner stays off until Pazzo's talk turns it on.
		spawner.SetActive(false);

		var pazzo = new GameObject("Pazzo");
		var pz = pazzo.AddComponent<Pazzo>();
		var text = pazzo.AddComponent<TextMesh>();
		pazzo.AddComponent<Animator>();
		pz.spawner = spawner;
		pz.cinema = new GameObject("Cinema");
		pz.cinema.SetActive(false);
		pz.leva1 = new GameObject("Leva1");
		pz.leva2 = new GameObject("Leva2");

		// Revo stands in Pazzo's trigger: a frame to listen, then the key he asks for.
		string shown = null;
		int heard = 0;
		GameObject clone = null;
		for (int i = 0; clone == null; i++) {
			// Even frames press nothing; odd frames press the key the last shown line asks for: B,
			// then Q, or E otherwise.
			var key = i % 2 == 0 ? new KeyCode[0]
				: new[] { shown.Contains("pressing B") ? KeyCode.B : shown.Contains("Press Q") ? KeyCode.Q : KeyCode.E };
			Engine.Frame(0.25f, () => pazzo.SendMessage("OnTriggerStay"), key);
			if (text.text != shown)
				Console.WriteLine("Pazzo: " + (shown = text.text));
			// heard counts the sounds already printed, so each sound is printed once.
			for (; heard < Engine.sounds.Count; heard++) {
				var s = Engine.sounds[heard];
				Console.WriteLine("sound " + s.clip.name + " at (" + s.at.x + ", " + s.at.y + ", " + s.at.z + ")");
			}
			// The loop ends only when a spawned clone is live.
			clone = GameObject.Find("Triste(Clone)");
		}
		Console.WriteLine("Pazzo is gone: " + (GameObject.Find("Pazzo") == null));
		// One more empty frame lets the clone's scripts run before its text is read.
		Engine.Frame(0.25f, null);
		Console.WriteLine("sad clone: " + clone.GetComponent<TextMesh>().text);
	}
}
