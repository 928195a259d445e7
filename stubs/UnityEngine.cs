// Stand-in of the Unity engine's core (UnityEngine), since Unity cannot run here: a scene of live objects and
// their scripts, coroutines, time, input, player prefs and the application. Engine is the host's side: it
// owns the scene and runs it one frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		static GameObject Owner(Object obj) => obj as GameObject ?? ((Component)obj).gameObject;

		// Puts a copy of the object, with copies of its components' public fields, into the scene.
		public static Object Instantiate(Object original) {
			GameObject source = Owner(original);
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			copy.SetActive(source.activeSelf);
			foreach (Component part in source.components) {
				Component made = part is Transform ? copy.transform : copy.AddComponent(part.GetType());
				foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					field.SetValue(made, field.GetValue(part));
			}
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			Owner(copy).transform.position = position;
			Owner(copy).transform.rotation = rotation;
			return copy;
		}
		// Removed at the end of the frame.
		public static void Destroy(Object obj) => Engine.removals.Add(obj);
		public static T[] FindObjectsOfType<T>() where T : Component =>
			Engine.scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		// A GameObject made with inScene false is a prefab: kept out of the scene, it serves Instantiate.
		public GameObject(string name, bool inScene = true) {
			this.name = name;
			AddComponent(typeof(Transform));
			if (inScene)
				Engine.scene.Add(this);
		}
		public Transform transform => (Transform)components[0];
		public bool activeSelf => active;
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) {
			Component part = (Component)Activator.CreateInstance(type);
			part.gameObject = this;
			components.Add(part);
			return part;
		}
		/// <summary>
		/// A method that no script has is skipped without a word here, while Unity's SendMessage by
		/// default logs an error when no script receives the message.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(script, methodName, value);
		}
		public static GameObject Find(string name) => Engine.scene.FirstOrDefault(o => o.active && o.name == name);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public new string name => gameObject.name;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs to the first yield now, as Unity does.
		public void StartCoroutine(IEnumerator routine) => new Engine.Routine(routine).Next();
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public static class Engine {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> removals = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static int frame;
		// Unscaled seconds, as sound plays.
		internal static float clock;
		// Called after each physics step: the host delivers the frame's contacts there, as the physics would.
		public static Action contacts;

		public static void Step(float seconds) {
			frame++;
			clock += seconds;
			Time.deltaTime = seconds * Time.timeScale;
			foreach (MonoBehaviour script in Scripts().Where(s => !s.started)) {
				script.started = true;
				Call(script, "Start");
			}
			// FixedUpdate runs once per Step with the frame's deltaTime, where Unity runs it at a
			// fixed timestep, zero or more times a frame.
			Send("FixedUpdate");
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>())
				body.Move(Time.deltaTime);
			contacts?.Invoke();
			Send("Update");
			foreach (Routine routine in routines.Where(r => !r.atEndOfFrame && r.frame < frame).ToList())
				if ((routine.wait -= Time.deltaTime) <= 0)
					routine.Next();
			foreach (Routine routine in routines.Where(r => r.atEndOfFrame).ToList())
				routine.Next();
			foreach (Object gone in removals)
				if (gone is Component part)
					part.gameObject.components.Remove(part);
				else
					scene.Remove((GameObject)gone);
			removals.Clear();
			Input.buttonsDown.Clear();
		}

		// A fresh scene: no objects, time running, no input, no prefs, nothing asked of the application.
		public static void Reset() {
			scene.Clear();
			removals.Clear();
			routines.Clear();
			contacts = null;
			Time.timeScale = 1;
			Input.keys.Clear();
			Input.buttonsDown.Clear();
			PlayerPrefs.DeleteAll();
			Application.levelAsked = null;
			Application.quit = false;
			Application.urlsOpened.Clear();
		}

		static List<MonoBehaviour> Scripts() => Object.FindObjectsOfType<MonoBehaviour>().Where(s => s.enabled).ToList();

		static void Send(string message) {
			foreach (MonoBehaviour script in Scripts().Where(s => s.started))
				Call(script, message);
		}

		// Messages are the scripts' own methods, private or not, found by name.
		internal static void Call(MonoBehaviour script, string message, params object[] args) {
			MethodInfo method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}

		internal class Routine {
			readonly IEnumerator steps;
			internal int frame;
			internal float wait;
			internal bool atEndOfFrame;

			internal Routine(IEnumerator steps) {
				this.steps = steps;
				routines.Add(this);
			}
			internal void Next() {
				if (!steps.MoveNext()) {
					routines.Remove(this);
					return;
				}
				frame = Engine.frame;
				wait = steps.Current is WaitForSeconds delay ? delay.seconds : 0;
				atEndOfFrame = steps.Current is WaitForEndOfFrame;
			}
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public static class Random {
		static readonly System.Random source = new System.Random();
		public static int Range(int min, int max) => source.Next(min, max);
		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
	}

	// The host sets the keys held, the mouse buttons pressed this frame and the mouse position.
	public static class Input {
		public static readonly HashSet<string> keys = new HashSet<string>();
		public static readonly HashSet<int> buttonsDown = new HashSet<int>();
		public static Vector3 mousePosition;
		public static bool GetKey(string name) => keys.Contains(name);
		public static bool GetMouseButtonDown(int button) => buttonsDown.Contains(button);
	}

	/// <summary>
	/// Values are held in memory only: unlike Unity, nothing is saved to disk.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	// Loads, opens and quits nothing: it keeps what it was asked for. A device build, never the editor.
	public static class Application {
		public static int loadedLevel;
		public static object levelAsked;
		public static bool quit;
		public static readonly List<string> urlsOpened = new List<string>();
		public static bool isEditor => false;
		public static void LoadLevel(int index) => levelAsked = loadedLevel = index;
		public static void LoadLevel(string name) => levelAsked = name;
		public static void OpenURL(string url) => urlsOpened.Add(url);
		public static void Quit() => quit = true;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 toward = target - current;
			float distance = toward.magnitude;
			return distance <= maxDistanceDelta ? target : current + toward * (maxDistanceDelta / distance);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	}

	/// <summary>
	/// These are four plain fields with no rotation math: the scripts store and compare angles such
	/// as 180 in y, unlike a Unity Quaternion, whose y is a unit-quaternion component.
	/// </summary>
	public struct Quaternion {
		public float x, y, z, w;
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1, 0.92f, 0.016f, 1);
	}
}
