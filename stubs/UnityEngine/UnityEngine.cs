// Stand-in for the Unity engine, which can't be had here: only what the game's scripts call,
// and the part of Unity's player loop that they rely on, in game time (nothing sleeps).
// No picture, sound, physics or object hierarchy: the host runs Engine.Frame with the keys
// and contacts of each frame, and reads the sounds played in Engine.sounds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static List<(AudioClip clip, Vector3 at)> sounds = new List<(AudioClip, Vector3)>();
		internal static double now;
		internal static KeyCode[] keys = { };
		static List<(MonoBehaviour by, IEnumerator run, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();

		public static void Clear() {
			objects.Clear();
			sounds.Clear();
			routines.Clear();
			now = 0;
		}

		// One frame: Start where due, the host's contacts (SendMessage), Update, then the routines whose wait is over.
		public static void Frame(float dt, Action contacts, params KeyCode[] down) {
			Time.deltaTime = dt;
			now += dt;
			keys = down;
			Run(false);
			contacts?.Invoke();
			Run(true);
			foreach (var r in routines.Where(r => r.at <= now).ToList()) {
				routines.Remove(r);
				// Coroutines keep running on an inactive object here, while Unity stops them when
				// the object is deactivated.
				if (!r.by.gameObject.gone)
					Step(r.by, r.run);
			}
			keys = new KeyCode[0];
			objects.RemoveAll(o => o.gone);
		}

		static void Run(bool update) {
			foreach (var o in objects.ToList())
				foreach (var b in o.parts.OfType<Behaviour>().ToList()) {
					if (!o.live || !b.enabled)
						continue;
					if (!b.started) {
						b.started = true;
						b.Call("Start", null);
					}
					if (update)
						b.Call("Update", null);
				}
		}

		internal static void Step(MonoBehaviour by, IEnumerator run) {
			if (run.MoveNext())
				routines.Add((by, run, now + ((WaitForSeconds)run.Current).t));
		}
	}

	public class Object {
		public string name;
		internal double dies = double.MaxValue;
		internal bool gone => dies <= Engine.now;

		public static void Destroy(Object o, float t = 0) {
			// Only a GameObject's death is checked here: a destroyed component still gets Start,
			// Update and messages, unlike Unity, which removes the component.
			o.dies = Engine.now + t;
		}

		public static Object Instantiate(Object o) {
			// Only a GameObject can be cloned here, and the clone is always active, unlike Unity,
			// which copies the original's active state.
			var g = (GameObject)o;
			var copy = new GameObject(g.name + "(Clone)") { tag = g.tag };
			copy.parts = g.parts.Select(c => c.Copy(copy)).ToList();
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> parts = new List<Component>();
		internal bool live => active && !gone;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf => active;
		public Transform transform => GetComponent<Transform>();
		public Camera camera => GetComponent<Camera>();
		public Renderer renderer => GetComponent<Renderer>();

		public void SetActive(bool on) {
			active = on;
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			parts.Add(c);
			return c;
		}

		public T GetComponent<T>() {
			return parts.OfType<T>().FirstOrDefault();
		}

		// No hierarchy here: an object's children are none.
		public T GetComponentInChildren<T>() {
			return GetComponent<T>();
		}

		/// <summary>
		/// A message that no component takes is ignored here, while Unity logs an error.
		/// </summary>
		public void SendMessage(string m, object v = null) {
			foreach (var c in parts.ToList())
				if (live)
					c.Call(m, v);
		}

		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(o => o.live && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(o => o.live && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.renderer;
		public string tag => gameObject.tag;

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		internal Component Copy(GameObject to) {
			var c = (Component)MemberwiseClone();
			c.gameObject = to;
			if (c is Behaviour b)
				b.started = false;
			return c;
		}

		internal void Call(string m, object v) {
			var f = GetType().GetMethod(m, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null)
				f.Invoke(this, f.GetParameters().Length == 1 ? new[] { v } : null);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool started;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine(IEnumerator run) {
			Engine.Step(this, run);
		}
	}

	public class WaitForSeconds {
		internal float t;

		public WaitForSeconds(float t) {
			this.t = t;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 forward = new Vector3(0, 0, 1);
		public Vector3 localPosition { get => position; set => position = value; }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Color {
		public float a;
	}

	public class Material : Object {
		public Color color = new Color { a = 1 };
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Mesh : Object { }

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Texture : Object { }

	public class MovieTexture : Texture {
		public bool loop, isPlaying;

		public void Play() {
			isPlaying = true;
		}
	}

	public class Collider : Component { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 at) {
			Engine.sounds.Add((clip, at));
		}
	}

	public class AudioListener : Behaviour { }

	public class Camera : Behaviour {
		public static Camera main => Engine.objects.Where(o => o.live && o.tag == "MainCamera")
			.Select(o => o.camera).FirstOrDefault(c => c != null && c.enabled);
	}

	// No clips here: a state plays through once a second from its Play, or from the Animator's Start.
	public class Animator : Behaviour {
		public string state;
		double since;

		void Start() {
			since = Engine.now;
		}

		public void Play(string s) {
			state = s;
			since = Engine.now;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) {
			return new AnimatorStateInfo { normalizedTime = (float)(Engine.now - since) };
		}
	}

	public struct AnimatorStateInfo {
		public float normalizedTime;
	}

	public enum KeyCode { B, E, Q, X }

	public static class Input {
		public static bool GetKeyDown(KeyCode k) {
			return Engine.keys.Contains(k);
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Random {
		static System.Random r = new System.Random();

		public static int seed {
			set { r = new System.Random(value); }
		}

		public static int Range(int min, int max) {
			return r.Next(min, max);
		}
	}
}
