// A stand-in for the Unity engine, which is not rebuilt here: only the members that the scripts and
// the example use, written from those callers. Engine keeps the scene in memory, starts its scripts and
// runs its frames (Update, coroutines on scaled game time, timed Destroy); no rendering, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static void Destroy (Object obj, float t) => ((GameObject) obj).destroyAt = Engine.time + t;
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal float destroyAt = float.MaxValue;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public Animation animation => GetComponent<Animation> ();
		public Renderer renderer => GetComponent<Renderer> ();
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
		public T GetComponentInParent<T> () where T : Component => GetComponent<T> () ?? transform.parent?.gameObject.GetComponentInParent<T> ();

		public T AddComponent<T> () where T : Component, new () {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		// Calls the method of that name, public or private, on each script of this object.
		public void SendMessage (string methodName, object value) {
			foreach (var script in components.OfType<MonoBehaviour> ().ToList ())
				Engine.Call (script, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Animation animation => gameObject.animation;
		public AudioSource audio => gameObject.GetComponent<AudioSource> ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) => Engine.Resume (routine);
	}

	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		static List<(float at, IEnumerator routine)> waiting = new List<(float, IEnumerator)> ();
		internal static float time;

		// A new scene: the objects and coroutines of the last one are gone.
		public static void Clear () {
			objects.Clear ();
			waiting.Clear ();
		}

		public static void Start () => objects.ToList ().ForEach (o => o.SendMessage ("Start", null));

		// Runs frames of the given real length for that many real seconds.
		public static void Run (float seconds, float frame = 0.02f) {
			for (int i = 0; i < Math.Round (seconds / frame); i++) {
				Time.deltaTime = frame * Time.timeScale;
				time += Time.deltaTime;
				foreach (var script in objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToList ())
					if (script.enabled)
						Call (script, "Update", null);
				foreach (var w in waiting.Where (w => w.at <= time).ToList ()) {
					waiting.Remove (w);
					Resume (w.routine);
				}
				objects.RemoveAll (o => o.destroyAt <= time);
			}
		}

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext ())
				waiting.Add ((time + ((WaitForSeconds) routine.Current).seconds, routine));
		}

		internal static void Call (MonoBehaviour script, string methodName, object value) =>
			script.GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				?.Invoke (script, value == null ? null : new [] { value });
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
		public static Vector3 operator * (Vector3 v, float f) => new Vector3 (v.x * f, v.y * f, v.z * f);
	}

	// Holds its Euler angles in degrees.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };
	}

	// Turns about the vertical axis only; the position is the world one.
	public class Transform : Component {
		public Vector3 position;
		public Quaternion localRotation;
		public Transform parent;

		public void LookAt (Transform target) =>
			localRotation = Quaternion.Euler (0, (float) (Math.Atan2 (target.position.x - position.x, target.position.z - position.z) * 180 / Math.PI), 0);

		public void Rotate (float x, float y, float z) {
			var e = localRotation.eulerAngles;
			localRotation = Quaternion.Euler (e.x + x, e.y + y, e.z + z);
		}

		// Moves along the way it faces.
		public void Translate (Vector3 v) {
			double yaw = localRotation.eulerAngles.y * Math.PI / 180;
			position.x += (float) (v.x * Math.Cos (yaw) + v.z * Math.Sin (yaw));
			position.y += v.y;
			position.z += (float) (v.z * Math.Cos (yaw) - v.x * Math.Sin (yaw));
		}
	}

	public class Camera : Behaviour {
		// The camera on the object tagged "MainCamera", enabled or not.
		public static Camera main => Engine.objects.FirstOrDefault (o => o.tag == "MainCamera")?.GetComponent<Camera> ();
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) => Console.WriteLine ("  sound: " + clip.name);
	}

	public enum QueueMode { CompleteOthers }

	public class AnimationState {
		public float speed = 1;
	}

	// Keeps which clip plays; clips have no length here, so one plays until another is asked for.
	public class Animation : Behaviour {
		public string playing;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();

		public AnimationState this [string name] {
			get {
				states.TryAdd (name, new AnimationState ());
				return states [name];
			}
		}

		public void Play () => playing = "default";
		public void Play (string name) => playing = name;
		public void Stop () => playing = null;
		// Starts once the others end, which here is only when none plays.
		public void PlayQueued (string name, QueueMode mode) => playing ??= name;
		public void CrossFade (string name, float fadeLength = 0.3f) => playing = name;
		public bool IsPlaying (string name) => playing == name;
	}

	public class Renderer : Behaviour {
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Collider : Component {
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static void SetInt (string key, int value) => ints [key] = value;
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void Save () { }
	}

	public static class Time {
		public static float timeScale = 1, deltaTime;
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}
}
