// Stand-in of the Unity engine, not the engine: the members that src/ calls, and Engine.Step,
// a frame as the engine plays it. Nothing is rendered or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<Object> live = new List<Object>();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static AsyncOperation loading;
		static List<(MonoBehaviour owner, IEnumerator routine, float until)> routines = new();
		static float clock;

		// A fresh, empty level at normal speed.
		public static void Reset()
		{
			live.Clear(); routines.Clear(); loading = null;
			Time.timeScale = 1; Time.timeSinceLevelLoad = clock = 0;
		}

		// A frame of the given seconds, in which the given keys go down and up.
		public static void Step(float seconds, params KeyCode[] pressed)
		{
			keys = new HashSet<KeyCode>(pressed);
			clock += seconds * Time.timeScale;
			Time.timeSinceLevelLoad += seconds * Time.timeScale;
			if (loading != null && loading.progress >= 1)
			{
				live.RemoveAll(o => !Owner(o).keep);
				Application.loadedLevel = loading.level;
				Time.timeSinceLevelLoad = 0;
				loading.isDone = true; loading = null;
			}
			else if (loading != null) loading.progress = Math.Min(1, loading.progress + 0.25f);
			var running = live.OfType<MonoBehaviour>().Where(b => b.enabled && b.gameObject.activeSelf).ToList();
			foreach (var b in running.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
			foreach (var b in running) Call(b, "Update");
			foreach (var r in routines.ToList())
				if (!live.Contains(r.owner)) routines.Remove(r);
				else if (r.routine.Current is AsyncOperation op ? op.isDone : clock >= r.until) { routines.Remove(r); Run(r.owner, r.routine); }
			foreach (var b in running) Call(b, "OnGUI");
		}

		internal static void Run(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
				routines.Add((owner, routine, clock + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
		}

		internal static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;

		static void Call(object target, string method) =>
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// Makes an empty GameObject with the original's name at the position and ignores the
		/// rotation, unlike Unity, which clones the original with its components.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			new GameObject(original.name) { transform = { position = position } };
		/// <summary>
		/// This also returns objects on inactive GameObjects, unlike Unity, which leaves those out.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.live.OfType<T>().ToArray();
		public static void DontDestroyOnLoad(Object target) => Engine.Owner(target).keep = true;
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keep;
		public bool activeSelf { get; private set; } = true;
		public Transform transform;

		public GameObject(string name) { this.name = name; Engine.live.Add(this); transform = AddComponent<Transform>(); }
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component); Engine.live.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
	}

	public class Transform : Component { public Vector3 position; }
	public class RectTransform : Transform { public Vector3 localScale = new Vector3(1, 1, 1); }
	public class Rigidbody : Component { public float drag; }
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute, isPlaying;
		public List<AudioClip> played = new List<AudioClip>();
		public void PlayOneShot(AudioClip clip) { played.Add(clip); isPlaying = true; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Quaternion { public static Quaternion identity => new Quaternion(); }

	public enum KeyCode { Space, L }
	public enum CursorLockMode { None, Locked }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
		/// <summary>
		/// True on the same frame as GetKeyDown, because a key given to Step goes down and up
		/// together; in Unity, GetKeyUp is true on the frame the key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Time { public static float timeSinceLevelLoad, timeScale = 1; }

	public static class Random
	{
		static System.Random numbers = new System.Random();
		public static int Range(int min, int max) => numbers.Next(min, max);
	}

	public static class Mathf { public static int RoundToInt(float f) => (int)Math.Round(f); }

	public static class Cursor { public static bool visible = true; public static CursorLockMode lockState; }

	public static class Application
	{
		public static bool quitAsked;
		public static int loadedLevel;
		public static void Quit() => quitAsked = true;
		/// <summary>
		/// Prints the script instead of running it in the page.
		/// </summary>
		public static void ExternalEval(string script) => Console.WriteLine("page runs: " + script);
		public static AsyncOperation LoadLevelAsync(int index) => Engine.loading = new AsyncOperation { level = index };
	}

	public class AsyncOperation { public float progress; public bool isDone; internal int level; }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Screen { public static bool fullScreen; }
	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
	/// <summary>
	/// Here this is a separate RectTransform, unlike Unity, where it is the object's own transform.
	/// </summary>
	public class Image : Behaviour { public RectTransform rectTransform = new RectTransform(); }
}
