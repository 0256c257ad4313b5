// Stand-in for the Unity engine: only what src/ uses, in Unity's call order, and Engine, a small frame
// driver for the host. No rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class HideInInspector : Attribute {}
	public enum KeyCode { None, Escape }

	public class Object {
		public string name;
		public static void Destroy (Object o) {
			// Unlike Unity, which destroys an object at the end of the frame, this stub removes it
			// at once.
			if (o is GameObject g) Engine.objects.Remove(g);
			else if (o is Component c) c.gameObject.components.Remove(c);
		}
		public static void DontDestroyOnLoad (GameObject o) { o.kept = true; }
	}

	public class GameObject : Object {
		public string tag;
		public bool activeSelf = true, kept;
		public Transform transform;
		internal List<Component> components = new();
		public GameObject (string name) { this.name = name; Engine.objects.Add(this); transform = AddComponent<Transform>(); }
		public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
		public void SetActive (bool value) { activeSelf = value; }
		public T GetComponent<T> () where T : Component => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			if (!Engine.building) Engine.Wake();
			return c;
		}
		/// <summary>
		/// Here every component that defines the method is called, private methods included, and a
		/// missing receiver is silently ignored. Unity's default logs an error when no receiver
		/// exists.
		/// </summary>
		public void SendMessage (string method, object value) { components.ToList().ForEach(c => Engine.Send(c, method, value)); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInParent<T> () where T : Component => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
	}
	public class Transform : Component { public Vector3 position; public Transform parent; }
	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool awoke, started;
		public AudioSource audio => GetComponent<AudioSource>();
		public void StartCoroutine (IEnumerator routine) { Engine.Step(this, routine); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { (this.x, this.y, this.z) = (x, y, z); }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	}
	public struct Color { public float r, g, b, a; }

	public static class Mathf { public static float Lerp (float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1); }
	/// <summary>
	/// Unlike Unity, where deltaTime varies from frame to frame, the step here is fixed at 0.02
	/// seconds.
	/// </summary>
	public static class Time { public static float time, deltaTime = 0.02f; }

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogError (object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Input {
		public static KeyCode pressed, down;
		public static bool GetKeyDown (KeyCode key) => down == key;
	}

	public static class Application {
		public static bool quit;
		public static void Quit () { quit = true; }
		/// <summary>
		/// Unlike Unity, which finishes the load at the end of the frame, this stub unloads and
		/// rebuilds immediately.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.objects.Where(o => !o.kept).ToList().ForEach(Object.Destroy);
			Engine.Build(name);
			Engine.Behaviours().ForEach(b => Engine.Send(b, "OnLevelWasLoaded", Engine.buildList.IndexOf(name)));
		}
	}

	public class WaitForSeconds { public float seconds; public WaitForSeconds (float s) { seconds = s; } }
	public class WaitForEndOfFrame {}

	public class Animator : Behaviour {
		Dictionary<string, float> floats = new();
		public void SetFloat (string name, float value) { floats[name] = value; }
		public float GetFloat (string name) => floats.GetValueOrDefault(name);
	}
	public class AudioClip : Object {}
	public class AudioSource : Behaviour { public void PlayOneShot (AudioClip clip) { Console.WriteLine("Sound: " + clip.name); } }
	public class Collider2D : Behaviour {}

	public static class Engine {
		public static List<GameObject> objects = new();
		public static List<string> buildList;
		public static Action<string> builder;
		internal static bool building;
		static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new();

		public static void Reset () {
			objects.Clear();
			routines.Clear();
			(Time.time, Input.pressed, Application.quit) = (0, KeyCode.None, false);
		}

		// A scene's components wake once it is built and their fields are set.
		public static void Build (string name) {
			building = true;
			builder(name);
			building = false;
			Wake();
		}

		internal static void Wake () {
			foreach (var b in Behaviours().Where(b => !b.awoke)) {
				b.awoke = true;
				Send(b, "Awake");
			}
		}

		internal static List<MonoBehaviour> Behaviours () => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
		static bool Live (MonoBehaviour b) => objects.Contains(b.gameObject) && b.gameObject.activeInHierarchy;

		internal static void Send (Component c, string method, object arg = null) {
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		internal static void Step (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		// One frame: Start where due, FixedUpdate, Update, then the coroutines that are due.
		public static void Frame () {
			Time.time += Time.deltaTime;
			(Input.down, Input.pressed) = (Input.pressed, KeyCode.None);
			foreach (var b in Behaviours().Where(b => b.enabled && !b.started && Live(b))) {
				b.started = true;
				Send(b, "Start");
			}
			foreach (var method in new[] { "FixedUpdate", "Update" })
				foreach (var b in Behaviours().Where(b => b.enabled && b.started && Live(b))) Send(b, method);
			var due = routines.Where(r => Time.time >= r.at).ToList();
			routines.RemoveAll(due.Contains);
			due.Where(r => Live(r.owner)).ToList().ForEach(r => Step(r.owner, r.routine));
		}
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color;
		public bool IsActive () => gameObject.activeInHierarchy && enabled;
	}
	public class Text : Graphic { public string text; }
	public class Image : Graphic {}
	public class Button : Behaviour {}
}
