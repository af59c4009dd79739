/*
 * xUnit tests that drive the game's scripts through the stub engine, one quarter-second frame at a
 * time, and check active states, texts, animator states, positions and the sounds played. Each
 * test class derives from Play. Play's constructor clears the static scene, fixes the random seed
 * and adds a main camera, so every test begins from the same state. The assembly attribute turns
 * off parallel runs because that scene is shared. A test builds its objects and fills in the
 * script's fields, then uses Tick for frames with no contact and Send for a frame in which a
 * message and keys reach one object, and asserts after each step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The scene is static, as Unity's is: each test starts it anew, with the same random numbers and a main camera at `at`.
public class Play {
	/// <summary>
	/// Field initializers run before the constructor body, so the camera is placed here. Heard
	/// expects every sound at this spot.
	/// </summary>
	protected Vector3 at = new Vector3(0, 1, 0);

	public Play() {
		Engine.Clear();
		// A fixed seed gives every test the same Random.Range numbers.
		Random.seed = 1;
		var cam = Obj("Cam", "MainCamera");
		cam.AddComponent<Camera>();
		cam.transform.position = at;
	}

	protected static GameObject Obj(string name, string tag = "Untagged") {
		return new GameObject(name) { tag = tag };
	}

	protected static GameObject Off(string name) {
		var g = Obj(name);
		g.SetActive(false);
		return g;
	}

	protected static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	// Frames of a quarter second, with no contact.
	protected static void Tick(float s) {
		// Tick(1) runs four frames and Tick(0.75f) three; quarters subtract exactly in floating
		// point, so whole quarters never gain or lose a frame.
		for (; s > 0; s -= 0.25f)
			Engine.Frame(0.25f, null);
	}

	// One frame in which `to` gets message m, with the keys that went down.
	protected static void Send(GameObject to, string m, params KeyCode[] keys) {
		Engine.Frame(0.25f, () => to.SendMessage(m), keys);
	}

	protected void Heard(params AudioClip[] clips) {
		// Compares the whole list in order, and sounds pile up from the start of the test, so a
		// later call lists the earlier sounds again. Heard() asserts that nothing has played.
		Assert.Equal(clips.Select(c => (c, at)), Engine.sounds);
	}

	/// <summary>
	/// Samples the text after each frame into a set, so order and repeats are lost.
	/// </summary>
	protected static HashSet<string> Texts(TextMesh t, float s) {
		var seen = new HashSet<string>();
		for (; s > 0; s -= 0.25f) {
			Tick(0.25f);
			seen.Add(t.text);
		}
		return seen;
	}
}

public class Menu : Play {
	[Fact]
	public void ButtonPushesThenShowsNext() {
		var b = Obj("Button");
		var mb = b.AddComponent<MenuButton>();
		var a = b.AddComponent<Animator>();
		mb.next = Off("Next");
		mb.ac = Clip("ac");
		Send(b, "OnTriggerEnter");
		Assert.Equal("Push", a.state);
		Heard(mb.ac);
		// The push frame plus three more frames is not enough; the next screen shows by the
		// fourth, about a second after the push.
		Tick(0.75f);
		Assert.False(mb.next.activeSelf);
		Tick(0.25f);
		Assert.True(mb.next.activeSelf);
		Assert.False(b.activeSelf);
	}

	[Fact]
	public void NewGamePlaysMovieThenStarts() {
		var l = Obj("Lever");
		var lm = l.AddComponent<LevaMenuNewGame>();
		var a = l.AddComponent<Animator>();
		var movie = new MovieTexture();
		lm.ac = Clip("ac");
		lm.cinema = Off("Cinema");
		lm.cinema.AddComponent<Renderer>().material.mainTexture = movie;
		lm.next = Off("Next");
		lm.next2 = Off("Next2");
		lm.gj = Off("World");
		// A stay without E does nothing. The first E plays Action and starts the looping movie.
		// The second E shows both next screens and clones World, whose clone Find matches even
		// though World itself is off.
		Send(l, "OnTriggerStay");
		Assert.Null(a.state);
		Assert.False(lm.cinema.activeSelf);
		Heard();
		Send(l, "OnTriggerStay", KeyCode.E);
		Assert.Equal("Action", a.state);
		Heard(lm.ac);
		Assert.True(lm.cinema.activeSelf);
		Assert.True(movie.loop && movie.isPlaying);
		Assert.False(lm.next.activeSelf);
		Send(l, "OnTriggerStay", KeyCode.E);
		Heard(lm.ac, lm.ac);
		Assert.True(lm.next.activeSelf && lm.next2.activeSelf);
		Assert.NotNull(GameObject.Find("World(Clone)"));
	}

	[Fact]
	public void OptionsShowScreenForFiveSeconds() {
		var l = Obj("Lever");
		var lo = l.AddComponent<LevaOpzioni>();
		var a = l.AddComponent<Animator>();
		lo.ac = Clip("ac");
		lo.screen = Off("Screen");
		lo.next = Off("Next");
		// Q before E shows nothing. Q shows the next screen only once the options screen is up.
		Send(l, "OnTriggerStay", KeyCode.Q);
		Assert.False(lo.next.activeSelf);
		Send(l, "OnTriggerStay", KeyCode.E);
		Assert.Equal("Action", a.state);
		Heard(lo.ac);
		Assert.True(lo.screen.activeSelf);
		Send(l, "OnTriggerStay", KeyCode.Q);
		Assert.True(lo.next.activeSelf);
		// The E frame plus 4.75 s leaves the screen on, and one more frame turns it off, so it
		// lasts five seconds.
		Tick(4.5f);
		Assert.True(lo.screen.activeSelf);
		Tick(0.25f);
		Assert.False(lo.screen.activeSelf);
	}

	[Fact]
	public void ExitShutsEverything() {
		var l = Obj("Lever");
		var le = l.AddComponent<LevaExit>();
		var a = l.AddComponent<Animator>();
		le.ac = Clip("ac");
		le.lev = Clip("lev");
		le.cinema = Obj("Cinema");
		le.screen = Obj("Screen");
		le.door = Obj("Door");
		Send(l, "OnTriggerStay", KeyCode.E);
		Assert.Equal("Action", a.state);
		// Two sounds in this order: lev, then ac.
		Heard(le.lev, le.ac);
		Assert.False(le.cinema.activeSelf || le.screen.activeSelf || le.door.activeSelf);
	}

	[Fact]
	public void LightLeverTurnsOnLights() {
		var l = Obj("Lever");
		var ll = l.AddComponent<LevaLuce>();
		var a = l.AddComponent<Animator>();
		ll.ac = Clip("ac");
		ll.next = Off("Next");
		ll.next_light = Off("Light");
		Send(l, "OnTriggerStay", KeyCode.E);
		Assert.True(ll.next.activeSelf && ll.next_light.activeSelf);
		Heard(ll.ac);
		Assert.Equal("Action", a.state);
	}

	[Fact]
	public void ThirdEntrySwapsLights() {
		var o = Obj("Options");
		var n = o.AddComponent<NEWOPTX>();
		n.ac = Clip("ac");
		n.light = Obj("Light");
		n.next = Obj("Next");
		n.hidden_light = Off("Hidden");
		Send(o, "OnTriggerEnter");
		// The first two entries are silent and change nothing.
		Send(o, "OnTriggerEnter");
		Heard();
		Assert.True(n.light.activeSelf && n.next.activeSelf);
		Assert.False(n.hidden_light.activeSelf);
		Send(o, "OnTriggerEnter");
		Heard(n.ac);
		Assert.False(n.light.activeSelf || n.next.activeSelf);
		Assert.True(n.hidden_light.activeSelf);
	}
}

public class World : Play {
	[Fact]
	public void HammerIsTaken() {
		var h = Obj("Hammer");
		var hm = h.AddComponent<Hammer>();
		hm.ac = Clip("ac");
		hm.gj = Off("Held");
		Send(h, "OnTriggerStay", KeyCode.E);
		Heard(hm.ac);
		Assert.True(hm.gj.activeSelf);
		Assert.False(h.activeSelf);
	}

	[Fact]
	public void PickupIsTaken() {
		var p = Obj("Pickup");
		var hp = p.AddComponent<HamPickup>();
		hp.ac = Clip("ac");
		hp.gj = Off("Held");
		Send(p, "OnTriggerEnter");
		Heard(hp.ac);
		Assert.False(p.activeSelf);
		Assert.True(hp.gj.activeSelf);
	}

	[Fact]
	public void PlayerOpensDoor() {
		var t = Obj("Activator");
		var door = Obj("Door");
		door.AddComponent<DoorScript>();
		t.AddComponent<WorldActivatorScript>().linked_object_ = door;
		var box = Obj("Box").AddComponent<Collider>();
		var revo = Obj("Revo", "Player").AddComponent<Collider>();
		// A contact from an untagged box leaves the door, and only the Player-tagged collider
		// destroys it.
		Engine.Frame(0.25f, () => t.SendMessage("OnTriggerEnter", box));
		Assert.NotNull(GameObject.Find("Door"));
		Engine.Frame(0.25f, () => t.SendMessage("OnTriggerEnter", revo));
		Assert.Null(GameObject.Find("Door"));
	}

	[Fact]
	public void CollisionSounds() {
		var b = Obj("Box");
		var cs = b.AddComponent<COLLSOUND>();
		cs.ac = Clip("ac");
		Send(b, "OnCollisionEnter");
		Heard(cs.ac);
	}

	[Fact]
	public void VoiceOnQ() {
		var p = Obj("Revo", "Player");
		var ps = p.AddComponent<PERMASTUFF>();
		ps.ac = Clip("voice");
		Tick(0.25f);
		Heard();
		// No voice until a frame with Q down.
		Engine.Frame(0.25f, null, KeyCode.Q);
		Heard(ps.ac);
	}
}

public class Clones : Play {
	[Fact]
	public void PazzoTalksThenLeaves() {
		var p = Obj("Pazzo");
		var pz = p.AddComponent<Pazzo>();
		var t = p.AddComponent<TextMesh>();
		var a = p.AddComponent<Animator>();
		pz.cinema = Off("Cinema");
		pz.spawner = Off("Spawner");
		pz.leva1 = Obj("Leva1");
		pz.leva2 = Obj("Leva2");
		var seen = new List<string>();
		void Say(KeyCode k, int times) {
			for (int i = 0; i < times; i++) {
				Send(p, "OnTriggerStay", k);
				seen.Add(t.text);
			}
		}
		// The first stay, with no key, sets Idle.
		Send(p, "OnTriggerStay");
		Assert.Equal("Idle", a.state);
		seen.Add(t.text);
		Say(KeyCode.E, 7);
		Assert.Equal("Try pressing B.", t.text);
		// While the line asks for B, another E leaves it unchanged.
		Send(p, "OnTriggerStay", KeyCode.E);
		Assert.Equal("Try pressing B.", t.text);
		Say(KeyCode.B, 1);
		Send(p, "OnTriggerStay", KeyCode.E);
		Assert.EndsWith("Press Q instead.", t.text);
		Say(KeyCode.Q, 1);
		Say(KeyCode.E, 6);
		// Sixteen texts were recorded (1 + 7 + 1 + 1 + 6), so every recorded line differs from the
		// others.
		Assert.Equal(16, seen.Distinct().Count());
		Assert.Equal("HE CAUGHT ME!", t.text);
		// The last E turns on the spawner and the cinema, turns off both levers and removes Pazzo.
		Send(p, "OnTriggerStay", KeyCode.E);
		Assert.True(pz.spawner.activeSelf && pz.cinema.activeSelf);
		Assert.False(pz.leva1.activeSelf || pz.leva2.activeSelf);
		Assert.Null(GameObject.Find("Pazzo"));
	}

	[Fact]
	public void SpawnerMakesCloneEveryThirtySeconds() {
		var s = Off("Spawner");
		var ts = s.AddComponent<TristeSpawner>();
		ts.ac = Clip("ac");
		ts.gj = Off("Sad");
		// Counts the clones in the engine's list, whether or not they are active.
		int Made() => Engine.objects.Count(o => o.name == "Sad(Clone)");
		// While the spawner is off, a second of frames makes nothing. The first clone and sound
		// come in the frame after it is turned on.
		Tick(1);
		Assert.Equal(0, Made());
		s.SetActive(true);
		Tick(0.25f);
		Assert.Equal(1, Made());
		Heard(ts.ac);
		// At 29.75 s after that frame there is still one clone and at 30.25 s two, so the next
		// clone comes thirty seconds later.
		Tick(29.75f);
		Assert.Equal(1, Made());
		Tick(0.5f);
		Assert.Equal(2, Made());
		Heard(ts.ac, ts.ac);
	}

	[Fact]
	public void SadCloneTalksDriftsAndDies() {
		var c = Obj("Sad");
		c.AddComponent<Cucciobastardo>();
		var t = c.AddComponent<TextMesh>();
		c.AddComponent<Animator>();
		var s = Obj("Special");
		s.AddComponent<Cucciobastardo>().b_is_special = true;
		s.AddComponent<Animator>();
		s.AddComponent<TextMesh>();
		// After three frames the text's first line is a number from 0 to 999, and the clone has
		// not moved.
		Tick(0.75f);
		int n = int.Parse(t.text.Split('\n')[0]);
		Assert.InRange(n, 0, 999);
		Assert.Equal(new Vector3(), c.transform.position);
		// Over the next 29 s the text shows the number alone and also the number, a blank line and
		// more text, and the clone moves.
		var seen = Texts(t, 29);
		Assert.Contains(n.ToString(), seen);
		Assert.Contains(seen, x => x.StartsWith(n + "\n\n") && x.Length > 6);
		Assert.NotEqual(new Vector3(), c.transform.position);
		Assert.NotNull(GameObject.Find("Sad"));
		// Still there at 29.75 s, gone by 40.25 s. The special one is neither destroyed nor moved.
		Tick(10.5f);
		Assert.Null(GameObject.Find("Sad"));
		Assert.NotNull(GameObject.Find("Special"));
		Assert.Equal(new Vector3(), s.transform.position);
	}

	[Fact]
	public void HappyCloneTalks() {
		var c = Obj("Happy");
		c.AddComponent<Cucciofelice>();
		var t = c.AddComponent<TextMesh>();
		Tick(0.25f);
		int n = int.Parse(t.text.Split('\n')[0]);
		Assert.InRange(n, 0, 999);
		var seen = Texts(t, 30);
		Assert.Contains(n.ToString(), seen);
		Assert.Contains(seen, x => x.StartsWith(n + "\n\n") && x.Length > 6);
	}
}

public class Cinema : Play {
	/// <summary>
	/// The camera, listener and animator are enabled or disabled together. The object is untagged,
	/// so Camera.main stays the Play camera.
	/// </summary>
	static GameObject Cam(string name, bool on) {
		var g = Obj(name);
		g.AddComponent<Camera>().enabled = on;
		g.AddComponent<AudioListener>().enabled = on;
		g.AddComponent<Animator>().enabled = on;
		return g;
	}

	[Fact]
	public void CinematicSwitchesCamera() {
		var first = Cam("FirstCamera", true);
		var revo = Obj("Revo", "Player");
		var t = Obj("Trigger");
		var ci = t.AddComponent<Cinematic>();
		ci.cam = Cam("Cinema", false);
		ci.gj2 = Off("Next");
		// A single frame with X switches to the cinema camera, hides Revo and the trigger and
		// shows the next object.
		Send(t, "OnTriggerStay", KeyCode.X);
		Assert.True(ci.cam.camera.enabled && ci.cam.GetComponent<Animator>().enabled && ci.cam.GetComponent<AudioListener>().enabled);
		Assert.False(first.camera.enabled || first.GetComponent<AudioListener>().enabled);
		Assert.False(revo.activeSelf || t.activeSelf);
		Assert.True(ci.gj2.activeSelf);
	}

	[Fact]
	public void RevoApproachesThenSwaps() {
		var r = Obj("Revo");
		var ra = r.AddComponent<RevoApproach>();
		ra.original = Obj("Original");
		ra.updae = Off("Update");
		// 56 frames bring z to 16.8, which is 0.3 per frame if the move starts at the first frame.
		// The swap comes within the next two frames.
		Tick(14);
		Assert.Equal(16.8f, r.transform.position.z, 2);
		Assert.True(ra.original.activeSelf);
		Tick(0.5f);
		Assert.False(ra.original.activeSelf);
		Assert.True(ra.updae.activeSelf);
	}

	[Fact]
	public void FinalSceneTakesThreeBlows() {
		var r = Obj("Rovo");
		var nr = r.AddComponent<NEWROVO>();
		var a = r.AddComponent<Animator>();
		nr.colpi = new[] { Clip("1"), Clip("2"), Clip("3") };
		nr.final = Clip("final");
		nr.poster = Obj("Poster");
		nr.muro = Off("Muro");
		nr.cam = Cam("EndCamera", false);
		var second = Cam("SecondCamera", true);
		// Blow sounds are expected at this fixed point, not at the camera.
		var p = new Vector3(25, 4, 4);
		Tick(0.25f);
		Assert.Equal("Idle", a.state);
		Tick(6.5f);
		Assert.Equal(7.8f, r.transform.position.z, 2);
		// X turns the animator to SBAM.
		Engine.Frame(0.25f, null, KeyCode.X);
		Assert.Equal("SBAM", a.state);
		Engine.Frame(0.25f, null, KeyCode.X);
		// The first blow sound comes between 1.25 and 1.75 s after the first X.
		Tick(1);
		Assert.Empty(Engine.sounds);
		Tick(0.5f);
		Assert.Equal(new[] { (nr.colpi[0], p) }, Engine.sounds);
		Engine.Frame(0.25f, null, KeyCode.X);
		Tick(1);
		Engine.Frame(0.25f, null, KeyCode.X);
		Tick(1.25f);
		// After four X presses the second camera and the poster are still up.
		Assert.True(second.camera.enabled && nr.poster.activeSelf);
		Tick(0.25f);
		// One frame later all three blows have played in order. The end camera replaces the second
		// camera, the poster hides and the wall shows.
		Assert.Equal(nr.colpi.Select(c => (c, p)), Engine.sounds);
		Assert.False(second.camera.enabled || second.GetComponent<AudioListener>().enabled || second.GetComponent<Animator>().enabled);
		Assert.True(nr.cam.camera.enabled && nr.cam.GetComponent<AudioListener>().enabled);
		Assert.False(nr.poster.activeSelf);
		Assert.True(nr.muro.activeSelf);
		// Five seconds on, the final sound is the last one heard.
		Tick(5);
		Assert.Equal((nr.final, p), Engine.sounds.Last());
	}
}

public class Fades : Play {
	[Fact]
	public void CountdownRunsDownThenReveals() {
		var c = Obj("Countdown");
		var cs = c.AddComponent<CountdownScript>();
		var r = c.AddComponent<Renderer>();
		var mf = c.AddComponent<MeshFilter>();
		cs.meshes = Enumerable.Range(0, 9).Select(i => new Mesh()).ToArray();
		cs.to_destroy_ = Obj("Old");
		var show = Obj("New");
		show.AddComponent<Renderer>().enabled = false;
		cs.to_appear_ = new[] { show };
		// The alpha stays 0 until the trigger, and the entering frame sets it to 0.75.
		Tick(1);
		Assert.Equal(0, r.material.color.a);
		Send(c, "OnTriggerEnter");
		Assert.Equal(0.75f, r.material.color.a);
		Tick(0.25f);
		var seen = new List<Mesh>();
		// 44 frames (11 s), recording each new mesh. The expected order is reversed: meshes[8]
		// first, down to meshes[0].
		for (int i = 0; i < 44; i++) {
			Tick(0.25f);
			if (mf.mesh != seen.LastOrDefault())
				seen.Add(mf.mesh);
		}
		Assert.Equal(cs.meshes.Reverse(), seen);
		// The revealed renderer is still off after three more seconds. One more frame enables it
		// and removes both Old and the countdown.
		Tick(3);
		Assert.False(show.renderer.enabled);
		Assert.NotNull(GameObject.Find("Countdown"));
		Tick(0.25f);
		Assert.True(show.renderer.enabled);
		Assert.Null(GameObject.Find("Old"));
		Assert.Null(GameObject.Find("Countdown"));
	}

	[Fact]
	public void AppearsThenStops() {
		var c = Obj("Sign");
		var ca = c.AddComponent<ContinueAppearingAnimation>();
		var r = c.AddComponent<Renderer>();
		Tick(1);
		Assert.Equal(0, r.material.color.a);
		Send(c, "OnTriggerEnter");
		Assert.Equal(0.75f, r.material.color.a);
		Assert.True(ca.enabled);
		// The script disables itself one frame after the entry.
		Tick(0.25f);
		Assert.False(ca.enabled);
	}

	[Fact]
	public void InvisibleOnStart() {
		var c = Obj("Ghost");
		var r = c.AddComponent<Renderer>();
		c.AddComponent<InvisOnStart>();
		// The renderer is off after the first frame.
		Tick(0.25f);
		Assert.False(r.enabled);
	}
}
