// A plain stand-in for the game engine's UnityEngine assembly: only the members that the scripts,
// the example host and the tests call. It draws, plays and simulates nothing. The host builds
// scenes with AddComponent, sends the trigger messages with SendMessage and runs frames with
// Time.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static implicit operator bool (Object o) {
			return o != null;
		}

		// Like the engine, finds only components on objects that are active in the hierarchy.
		public static T FindObjectOfType<T> () where T : Object {
			return GameObject.scene.Where (g => g.activeInHierarchy).Select (g => g.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	public sealed class GameObject : Object {
		// The objects of the loaded scene; Application.LoadLevel starts a new list.
		internal static List<GameObject> scene = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			scene.Add (this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () where T : class {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public static GameObject Find (string name) {
			return scene.FirstOrDefault (g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return scene.Where (g => g.activeInHierarchy && g.tag == tag).ToArray ();
		}

		// Calls the named method, public or not, on each component that has it.
		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToArray ())
				c.Call (methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T> ();
		}

		internal void Call (string methodName, params object[] args) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke (this, method.GetParameters ().Length == 0 ? null : args);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		// Each waiting coroutine with the scaled time at which it goes on.
		internal static List<Tuple<float, IEnumerator>> waiting = new List<Tuple<float, IEnumerator>> ();

		public void StartCoroutine (IEnumerator routine) {
			Resume (routine);
		}

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext ()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting.Add (Tuple.Create (Time.now + (wait == null ? 0f : wait.seconds), routine));
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;

		// Finds a direct child by name, active or not.
		public Transform FindChild (string name) {
			GameObject child = GameObject.scene.FirstOrDefault (g => g.transform.parent == this && g.name == name);
			return child == null ? null : child.transform;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public float magnitude { get { return (float) Math.Sqrt (x * x + y * y + z * z); } }
	}

	public static class Mathf {
		public static float Clamp01 (float value) {
			return Math.Max (0f, Math.Min (1f, value));
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) {
			return random.Next (min, max);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public RigidbodyConstraints constraints;
	}

	[Flags]
	public enum RigidbodyConstraints { FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public class Collider : Component {
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		Dictionary<string, float> floats = new Dictionary<string, float> ();

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			bool value;
			bools.TryGetValue (name, out value);
			return value;
		}

		public void SetFloat (string name, float value) {
			floats [name] = value;
		}

		public float GetFloat (string name) {
			float value;
			floats.TryGetValue (name, out value);
			return value;
		}
	}

	public class Animation : Behaviour {
		string playing;

		public void Play (string clip) {
			playing = clip;
		}

		public bool IsPlaying (string clip) {
			return playing == clip;
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class NavMeshAgent : Behaviour {
		public Vector3 destination;

		public void SetDestination (Vector3 target) {
			destination = target;
		}
	}

	public class Sprite : Object {
	}

	public static class Resources {
		// A sprite when Resources/path.png lies beside the program, else null.
		public static T Load<T> (string path) where T : Object {
			if (!File.Exists (Path.Combine (AppContext.BaseDirectory, "Resources", path + ".png")))
				return null;
			return new Sprite { name = path } as T;
		}
	}

	// Kept in PlayerPrefs.txt beside the program: read at first use, written on Save.
	public static class PlayerPrefs {
		static string file = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> prefs;

		static Dictionary<string, int> Prefs {
			get {
				if (prefs == null) {
					prefs = new Dictionary<string, int> ();
					if (File.Exists (file))
						foreach (string[] pair in File.ReadAllLines (file).Select (l => l.Split ('\t')))
							prefs [pair [0]] = int.Parse (pair [1]);
				}
				return prefs;
			}
		}

		public static void SetInt (string key, int value) {
			Prefs [key] = value;
		}

		public static int GetInt (string key) {
			int value;
			Prefs.TryGetValue (key, out value);
			return value;
		}

		public static bool HasKey (string key) {
			return Prefs.ContainsKey (key);
		}

		public static void Save () {
			File.WriteAllLines (file, Prefs.Select (p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll () {
			Prefs.Clear ();
		}
	}

	public static class Application {
		public static int loadedLevel { get; private set; }

		// Records the level and unloads the current scene's objects and coroutines; the host then
		// builds the new scene.
		public static void LoadLevel (int index) {
			loadedLevel = index;
			GameObject.scene = new List<GameObject> ();
			MonoBehaviour.waiting.Clear ();
		}

		public static void LoadLevelAsync (int index) {
			LoadLevel (index);
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
		internal static float now;

		// Runs one frame of the given length: scaled time goes on, each active, enabled behaviour
		// not yet started gets Start, the started ones FixedUpdate and Update, then the coroutines
		// whose wait has passed go on. A level loaded during the frame ends it.
		public static void Frame (float length) {
			deltaTime = length * timeScale;
			now += deltaTime;
			List<GameObject> scene = GameObject.scene;
			MonoBehaviour[] behaviours = scene.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToArray ();
			foreach (string message in new string[] { "Start", "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour b in behaviours) {
					if (scene != GameObject.scene)
						return;
					if (b.gameObject.activeInHierarchy && b.enabled && b.started == (message != "Start")) {
						b.started = true;
						b.Call (message);
					}
				}
			}
			foreach (Tuple<float, IEnumerator> w in MonoBehaviour.waiting.ToArray ())
				if (w.Item1 <= now && MonoBehaviour.waiting.Remove (w))
					MonoBehaviour.Resume (w.Item2);
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}
