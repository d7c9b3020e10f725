// A stand-in for the Unity engine: the scene, the frame loop, Time, Input, Application, SceneManager,
// PlayerPrefs and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>The stand-in's own driver: the objects in the scene and the call that runs one frame.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<GameObject> destroys = new List<GameObject> ();
		internal static readonly List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>
		/// A pending scene load, Start for new scripts, Update, due Invokes, physics and triggers, destroys; then
		/// time moves on and the mouse press and release clear. A scene asked for in a frame loads in the next.
		/// </summary>
		public static void RunFrame ()
		{
			SceneManager.LoadPending ();
			foreach (var script in Object.FindObjectsOfType<MonoBehaviour> ().Where (s => !s.started)) {
				script.started = true;
				Call (script, "Start");
			}
			foreach (var script in Object.FindObjectsOfType<MonoBehaviour> ().Where (s => s.started && s.gameObject.activeInHierarchy && !s.gameObject.destroyed))
				Call (script, "Update");
			foreach (var due in invokes.Where (i => i.time <= Time.time).ToList ()) {
				invokes.Remove (due);
				if (due.script)
					Call (due.script, due.method);
			}
			Physics2D.Step ();
			foreach (var go in destroys.ToList ())
				Remove (go);
			destroys.Clear ();
			Time.frames++;
			Input.Clear ();
		}

		/// <summary>A prefab is kept out of the scene: no Start or Update, no physics, and Find doesn't see it.</summary>
		public static GameObject Prefab (GameObject root)
		{
			Remove (root, false);
			return root;
		}

		static void Remove (GameObject go, bool destroy = true)
		{
			go.destroyed |= destroy;
			objects.Remove (go);
			foreach (var c in go.components)
				c.destroyed |= destroy;
			foreach (var child in go.transform.children.ToList ())
				Remove (child.gameObject, destroy);
		}

		internal static void Clear ()
		{
			foreach (var go in objects.ToList ())
				Remove (go);
			destroys.Clear ();
			invokes.Clear ();
			Physics2D.touching.Clear ();
		}

		internal static void Call (MonoBehaviour script, string name, object arg = null)
		{
			var key = (script.GetType (), name);
			if (!methods.TryGetValue (key, out var method))
				methods [key] = method = key.Item1.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (script, BindingFlags.DoNotWrapExceptions, null, method.GetParameters ().Length == 0 ? null : new [] { arg }, null);
		}
	}

	/// <summary>60 frames a second.</summary>
	public static class Time
	{
		internal static int frames;
		public static float deltaTime => 1f / 60;
		public static float time => frames / 60f;
	}

	public static class Input
	{
		static bool down, up;
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown (int button) => button == 0 && down;
		public static bool GetMouseButtonUp (int button) => button == 0 && up;

		/// <summary>The example's: the press or release shows in the next frame only.</summary>
		public static void PressMouse () => down = true;
		public static void ReleaseMouse () => up = true;

		internal static void Clear () => down = up = false;
	}

	public static class Application
	{
		public static string loadedLevelName => SceneManager.sceneName;

		public static void LoadLevel (string name) => SceneManager.LoadScene (name);
	}

	/// <summary>Kept in one text file of key=value lines, or in memory only when no file is named.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();
		static string file;

		/// <summary>The example's: the file to keep them in (null for none); what it holds is read now.</summary>
		public static void Open (string path)
		{
			file = path;
			values.Clear ();
			if (path != null && File.Exists (path))
				foreach (var line in File.ReadAllLines (path).Select (l => l.Split ('=')))
					values [line [0]] = int.Parse (line [1]);
		}

		public static int GetInt (string key, int defaultValue) => values.TryGetValue (key, out var value) ? value : defaultValue;

		public static void SetInt (string key, int value)
		{
			if (values.TryGetValue (key, out var old) && old == value)
				return;
			values [key] = value;
			if (file != null)
				File.WriteAllLines (file, values.Select (v => v.Key + "=" + v.Value));
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.Error.WriteLine (message);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static string pending;
		internal static string sceneName = "";

		/// <summary>The example's builders: called with the name once the scene is emptied, to fill it.</summary>
		public static Action<string> sceneBuilder;

		/// <summary>At the start of the next frame the scene is emptied, the name changes and the builder fills it.</summary>
		public static void LoadScene (string sceneName) => pending = sceneName;

		internal static void LoadPending ()
		{
			if (pending == null)
				return;
			Engine.Clear ();
			sceneName = pending;
			pending = null;
			sceneBuilder?.Invoke (sceneName);
		}
	}
}
