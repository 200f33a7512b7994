// Stand-in for the Unity engine (namespace UnityEngine): only the members that the scripts in src/
// call, each behaving as Unity does, and Host, which plays Unity's part for the example and the tests:
// the scene's objects, its frames, coroutines, invokes and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			// Unlike Unity, which copies every component and child, the clone here gets only the
			// name with "(Clone)", the tag and the given pose, and has no component but its
			// Transform.
			var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public static GameObject Find(string name) { return Host.objects.Find(o => o.name == name && o.activeInHierarchy); }

		/// <summary>Calls that method, private ones too, on each of this object's MonoBehaviours that has it.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no behaviour has is skipped without a word, whereas Unity's default
			// options log an error when nothing receives the message.
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				Host.Call(behaviour, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class Collider : Component { }
	public class AudioSource : Behaviour { }
	public class Texture : Object { }
	/// <summary>A blank placeholder: the art is not here.</summary>
	public class Texture2D : Texture { }

	/// <summary>Poses are not composed through parents: local and world values are one.</summary>
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		/// <summary>
		/// The angles are kept and summed as set, not brought into 0 to 360 as Unity's eulerAngles
		/// are.
		/// </summary>
		public Vector3 localEulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	/// <summary>Kept as Euler angles in degrees.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool allowSceneActivation = true;
		internal string scene;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the method at once up to its first yield.</summary>
		public void StartCoroutine(string methodName)
		{
			var routine = new Host.Routine { owner = this, name = methodName, it = (IEnumerator)Host.Call(this, methodName) };
			Host.routines.Add(routine);
			Host.Resume(routine);
		}

		public void StopCoroutine(string methodName) { Host.routines.RemoveAll(r => r.owner == this && r.name == methodName); }
		public void StopAllCoroutines() { Host.routines.RemoveAll(r => r.owner == this); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Routine { owner = this, name = methodName, until = Host.time + time, rate = repeatRate, frame = Host.frames });
		}

		public void CancelInvoke() { Host.invokes.RemoveAll(r => r.owner == this); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		/// <summary>Set by the host.</summary>
		public static RuntimePlatform platform;
		public static string loadedLevelName = "", openedURL;
		public static bool quitting;

		/// <summary>The scene loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.pending = name; }
		/// <summary>
		/// The operation has no progress or isDone here; the scene switches at the end of the first
		/// frame in which allowSceneActivation is true and no LoadLevel is pending.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(string name) { return Host.loading = new AsyncOperation { scene = name }; }
		/// <summary>
		/// Only raises the flag; unlike in Unity, nothing stops.
		/// </summary>
		public static void Quit() { quitting = true; }

		/// <summary>There is no store or browser here: the address is kept and printed.</summary>
		public static void OpenURL(string url)
		{
			openedURL = url;
			Console.WriteLine("OpenURL " + url);
		}
	}

	/// <summary>In memory.</summary>
	public static class PlayerPrefs
	{
		public static readonly Dictionary<string, object> keys = new Dictionary<string, object>();

		static T Get<T>(string key, T missing)
		{
			object value;
			return keys.TryGetValue(key, out value) && value is T ? (T)value : missing;
		}

		public static void SetInt(string key, int value) { keys[key] = value; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static void SetFloat(string key, float value) { keys[key] = value; }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static void SetString(string key, string value) { keys[key] = value; }
		public static string GetString(string key) { return Get(key, ""); }
		public static void DeleteAll() { keys.Clear(); }
	}

	public static class Time { public static float timeScale = 1; }
	public class AudioListener { public static float volume = 1; }
	public static class Screen { public static int sleepTimeout; }
	public enum KeyCode { Escape }

	public static class Input
	{
		/// <summary>The keys that the host holds.</summary>
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
	}

	/// <summary>
	/// Writes to the standard output, where Unity writes to its own log.
	/// </summary>
	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }
	public static class Mathf { public static int RoundToInt(float f) { return (int)Math.Round(f); } }

	/// <summary>Unity's part: the scene, its frames of game time, and the scene builders that the host registers.</summary>
	public static class Host
	{
		public class Routine
		{
			public MonoBehaviour owner;
			public string name;
			internal IEnumerator it;
			internal double until;
			internal float rate;
			internal long frame;
		}

		public const double frameLength = 0.02;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<Routine> routines = new List<Routine>(), invokes = new List<Routine>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static double time;
		internal static long frames;
		internal static string pending;
		internal static AsyncOperation loading;

		public static void Step(double seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameLength); i++)
				Frame();
		}

		public static void Frame()
		{
			frames++;
			time += frameLength * Time.timeScale;
			foreach (var behaviour in Behaviours().Where(b => !b.started)) {
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			Each("Update");
			foreach (var routine in routines.ToList())
				if (routines.Contains(routine) && Due(routine))
					Resume(routine);
			foreach (var invoke in invokes.ToList())
				if (invokes.Contains(invoke) && Due(invoke)) {
					invoke.until += invoke.rate;
					Call(invoke.owner, invoke.name);
				}
			Each("LateUpdate");
			if (pending == null && loading != null && loading.allowSceneActivation)
				pending = loading.scene;
			if (pending != null)
				Load(pending);
		}

		/// <summary>Ends the scene and builds the one of that name.</summary>
		public static void Load(string name)
		{
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			pending = null;
			loading = null;
			Application.loadedLevelName = name;
			Action build;
			if (scenes.TryGetValue(name, out build))
				build();
		}

		internal static object Call(MonoBehaviour behaviour, string methodName, object value = null)
		{
			var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			var args = method.GetParameters().Length == 0 ? null : new[] { value };
			return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static void Resume(Routine routine)
		{
			if (routine.it.MoveNext() && routines.Contains(routine)) {
				var wait = routine.it.Current as WaitForSeconds;
				routine.until = time + (wait == null ? 0 : wait.seconds);
				routine.frame = frames;
			} else
				routines.Remove(routine);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Each(string methodName)
		{
			foreach (var behaviour in Behaviours())
				if (behaviour.gameObject.activeInHierarchy)
					Call(behaviour, methodName);
		}

		static bool Due(Routine routine) { return frames > routine.frame && time + 1e-6 >= routine.until; }
	}
}
