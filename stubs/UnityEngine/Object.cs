// Stand-in for the Unity engine, which cannot run here: the objects, components and frame loop
// that the game's scripts call, written from those calls and run for real.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }
		internal bool destroyed;

		// A destroyed object compares equal to null, as the engine's objects do.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a is null || a.destroyed ? null : a, b is null || b.destroyed ? null : b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj)
		{
			// Only a GameObject is removed here and a component passed in is ignored, whereas
			// Unity destroys components too.
			if (obj is GameObject go && !go.destroyed) Engine.doomed.Add(go);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Engine.Clone((GameObject)original, null);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		internal Object Copy() => (Object)MemberwiseClone();
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any tag string is accepted here, while Unity throws for a tag not defined in its tag
		/// manager.
		/// </summary>
		public string tag = "Untagged";
		bool _active = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => _active = value;

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			// As the engine's serializer does, a public field of a serializable class starts as a new instance.
			foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.GetValue(c) == null && f.FieldType.IsClass && !f.FieldType.IsArray && f.FieldType.IsDefined(typeof(SerializableAttribute), false) && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(f.FieldType));
			components.Add(c);
			return c;
		}

		public void SendMessage(string methodName, object value = null)
		{
			// A message that no component answers is dropped silently, whereas Unity's default
			// RequireReceiver option logs an error.
			foreach (Component c in components.ToArray()) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
			set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
		}

		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				_parent?.children.Remove(this);
				_parent = value;
				_parent?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 right => rotation * new Vector3(1, 0, 0);
		public Vector3 up => rotation * Vector3.up;

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		public void Rotate(Vector3 eulers) => Rotate(eulers.x, eulers.y, eulers.z);
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
	}

	/// <summary>
	/// The host's side of the stand-in: the scene's objects, the levels in build order and the frame loop,
	/// which the host drives one frame at a time.
	/// </summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<(string name, Action build)> Levels = new List<(string, Action)>();
		public static int frameCount;
		internal static float time;
		internal static int? levelToLoad;
		internal static readonly List<GameObject> doomed = new List<GameObject>();

		/// <summary>Takes an object and its children out of the scene, to be cloned by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			foreach (Transform c in go.transform.children) Prefab(c.gameObject);
			return go;
		}

		public static void Frame()
		{
			List<Component> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();
			foreach (Component c in live.Where(c => !c.awoken).ToList())
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			foreach (Behaviour b in live.OfType<Behaviour>().Where(b => b.enabled && !b.started).ToList())
			{
				b.started = true;
				Call(b, "Start");
			}
			// Exactly one FixedUpdate pass and one physics step run per frame, and none while
			// timeScale is 0, while Unity runs as many fixed steps as the elapsed time calls for.
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics.Step();
			}
			Each("Update");
			Each("LateUpdate");
			time += Time.deltaTime;
			frameCount++;
			foreach (GameObject go in doomed.ToArray()) Remove(go);
			doomed.Clear();
			if (levelToLoad is int level && level >= 0 && level < Levels.Count)
			{
				foreach (GameObject go in objects.ToArray()) Remove(go);
				Application.loadedLevelName = Levels[level].name;
				Levels[level].build();
			}
			levelToLoad = null;
			Input.EndFrame();
		}

		static void Each(string message)
		{
			foreach (GameObject o in objects.ToArray())
				foreach (Behaviour b in o.components.OfType<Behaviour>().ToArray())
					if (b.enabled && b.started && o.activeInHierarchy) Call(b, message);
		}

		internal static void Call(Component c, string method, object arg = null)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}

		// Destroying an object takes its children with it.
		static void Remove(GameObject go)
		{
			foreach (Transform c in go.transform.children.ToArray()) Remove(c.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			go.transform.parent?.children.Remove(go.transform);
			objects.Remove(go);
		}

		// A clone holds its original's components with their field values, and its children.
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag };
			go.SetActive(original.activeSelf);
			go.transform.parent = parent;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)c.Copy();
				copy.gameObject = go;
				copy.awoken = copy.started = false;
				go.components.Add(copy);
			}
			foreach (Transform child in original.transform.children) Clone(child.gameObject, go.transform);
			return go;
		}
	}
}
