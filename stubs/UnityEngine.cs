// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), not the engine itself:
// only the members the game calls, and a frame loop (Frames) that a host drives as the Unity player would.
// It is the Android player: platform is Android and isEditor false. Nothing is drawn or played; what the engine
// would do on screen or speaker is said on the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform { Android }

	public class GameObject
	{
		public string name;
		bool active = true;
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
		}

		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public void SetActive (bool value) => active = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add (component);
			if (component is MonoBehaviour behaviour)
				Frames.behaviours.Add (behaviour);
			return component;
		}
	}

	public class Component
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Transform : Component
	{
		readonly List<Transform> children = new List<Transform> ();
		public Vector3 position;
		public Quaternion rotation = Quaternion.Identity;
		public int childCount => children.Count;
		public Transform GetChild (int index) => children [index];
		public void SetParent (Transform parent) => parent.children.Add (this);
	}

	public class MonoBehaviour : Behaviour
	{
		bool started;
		readonly List<IEnumerator> routines = new List<IEnumerator> ();
		readonly List<(string method, float due)> invokes = new List<(string, float)> ();

		public static void print (object message) => Debug.Log (message);

		// Runs the routine at once up to its first yield; Frames resumes it.
		public void StartCoroutine (IEnumerator routine)
		{
			if (Resume (routine))
				routines.Add (routine);
		}

		public void Invoke (string method, float delay) => invokes.Add ((method, Time.time + delay));

		static bool Resume (IEnumerator routine) => routine.Current is WaitForSeconds wait && wait.until > Time.time || routine.MoveNext ();

		void Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);

		// One frame: Start the first time, Update, the invokes that are due, then the routines started before it.
		internal void Frame ()
		{
			var running = routines.ToArray ();
			if (!started) {
				started = true;
				Call ("Start");
			}
			Call ("Update");
			foreach (var invoke in invokes.Where (i => i.due <= Time.time).ToArray ()) {
				invokes.Remove (invoke);
				Call (invoke.method);
			}
			foreach (var routine in running)
				if (!Resume (routine))
					routines.Remove (routine);
		}
	}

	// The player loop: the host starts a scene with NewScene and runs it frame by frame with Step.
	public static class Frames
	{
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();

		public static void NewScene ()
		{
			behaviours.Clear ();
			SceneManager.askedName = null;
			SceneManager.askedIndex = -1;
		}

		public static void Step (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var behaviour in behaviours.ToArray ())
				if (behaviour.enabled && behaviour.gameObject.activeSelf)
					behaviour.Frame ();
		}
	}

	public class WaitForSeconds
	{
		internal readonly float until;
		public WaitForSeconds (float seconds) => until = Time.time + seconds;
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) => ints.TryGetValue (key, out var value) ? value : 0;
		public static void SetInt (string key, int value) => ints [key] = value;
		public static void DeleteAll () => ints.Clear ();
	}

	public static class Application
	{
		public static string openedURL;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static int loadedLevel => SceneManager.activeIndex;
		public static void LoadLevel (string name) => SceneManager.LoadScene (name);
		public static void LoadLevel (int index) => SceneManager.LoadScene (index);

		public static void OpenURL (string url)
		{
			openedURL = url;
			Debug.Log ("Application: opens " + url);
		}
	}

	public class Camera : Behaviour { }
	public class Canvas : Behaviour { }

	public class CanvasGroup : Component
	{
		float value = 1;
		public float alpha { get => value; set => this.value = Math.Clamp (value, 0f, 1f); }
	}

	public class AudioClip
	{
		public string name;
	}

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip, float volumeScale) => Debug.Log ("AudioSource: plays " + clip.name);
	}

	public class Animator : Component
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public void SetBool (string name, bool value) => bools [name] = value;
		public bool GetBool (string name) => bools.TryGetValue (name, out var value) && value;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public float fillAmount = 1;
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	// Records the scene a script asks for; the host loads it.
	public static class SceneManager
	{
		public const int activeIndex = 1;
		public static string askedName;
		public static int askedIndex = -1;

		public static void LoadScene (string name)
		{
			askedName = name;
			Debug.Log ("SceneManager: loads scene " + name);
		}

		public static void LoadScene (int index)
		{
			askedIndex = index;
			Debug.Log ("SceneManager: loads scene #" + index);
		}
	}
}
