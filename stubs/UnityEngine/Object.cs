// A stand-in for the Unity engine: Object, GameObject, Component, Transform and MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int count;
		internal readonly int id = ++count;
		internal bool destroyed;

		public string name { get; set; }

		public static implicit operator bool (Object o) => (object)o != null && !o.destroyed;

		/// <summary>
		/// Copies the object and its children into the scene. Each component is a new instance with its
		/// public and [SerializeField] fields copied; a reference into the copied tree points at the copy.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object> ();
			var copy = Copy ((GameObject)original, map);
			foreach (var pair in map.Where (p => p.Key is Component && !(p.Key is Transform)))
				foreach (var f in pair.Key.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.IsPublic || f.IsDefined (typeof (SerializeField)))
						f.SetValue (pair.Value, Remap (f.GetValue (pair.Key), map));
			copy.transform.position = position;
			return copy;
		}

		static GameObject Copy (GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (original.name) { tag = original.tag };
			copy.SetActive (original.activeSelf);
			copy.transform.local = original.transform.local;
			copy.transform.localScale = original.transform.localScale;
			map [original] = copy;
			map [original.transform] = copy.transform;
			foreach (var c in original.components.Where (c => !(c is Transform)))
				map [c] = copy.Attach ((Component)Activator.CreateInstance (c.GetType (), true));
			foreach (var child in original.transform.children)
				Copy (child.gameObject, map).transform.SetParent (copy.transform);
			return copy;
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && map.TryGetValue (o, out var copy))
				return copy;
			if (!(value is Array array))
				return value;
			var copied = (Array)array.Clone ();
			for (int i = 0; i < array.Length; i++)
				copied.SetValue (Remap (array.GetValue (i), map), i);
			return copied;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			if (obj is GameObject go)
				Engine.destroys.Add (go);
		}

		/// <summary>The components of type T on active objects in the scene, in the order they were made.</summary>
		public static T[] FindObjectsOfType<T> () where T : Object =>
			Engine.objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToArray ();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal readonly int frame = Time.frames;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject () : this ("New Game Object")
		{
		}

		public GameObject (string name)
		{
			this.name = name;
			transform = Attach (new Transform ());
			Engine.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) => activeSelf = value;

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T AddComponent<T> () where T : Component, new() => Attach (new T ());

		internal T Attach<T> (T component) where T : Component
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		/// <summary>Calls the method of that name, of any access, on each script of the object.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			if (!destroyed)
				foreach (var script in components.OfType<MonoBehaviour> ().ToArray ())
					Engine.Call (script, methodName, value);
		}

		/// <summary>An active object in the scene with that name.</summary>
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	/// <summary>Positions add up along the parents; there is no rotation, and scale is the object's own.</summary>
	public class Transform : Component
	{
		internal Vector3 local;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Vector3 position {
			get {
				var p = parentTransform == null ? new Vector3 () : parentTransform.position;
				return new Vector3 (p.x + local.x, p.y + local.y, p.z + local.z);
			}
			set {
				var p = parentTransform == null ? new Vector3 () : parentTransform.position;
				local = new Vector3 (value.x - p.x, value.y - p.y, value.z - p.z);
			}
		}

		/// <summary>Setting it keeps the world position, as Unity does.</summary>
		public Transform parent {
			get => parentTransform;
			set {
				var p = position;
				SetParent (value);
				position = p;
			}
		}

		internal void SetParent (Transform value)
		{
			parentTransform?.children.Remove (this);
			parentTransform = value;
			value?.children.Add (this);
		}

		public Vector3 up => Vector3.up;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke (string methodName, float time) => Engine.invokes.Add ((this, methodName, Time.time + time));
	}
}
