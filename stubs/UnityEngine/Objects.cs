// Stand-in for the Unity engine (not available here): its object model, scene objects and components,
// with the engine's player loop in EngineHost. Only the members that src/ and example/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) => !(a == b);
		public static implicit operator bool (Object o) => o != null;
		public override bool Equals (object o) => o is Object other && this == other;
		public override int GetHashCode () => base.GetHashCode ();

		public static T FindObjectOfType<T> () where T : Object => (T)(Object)EngineHost.Find (typeof (T)).FirstOrDefault ();

		// The array's element type is the type asked for, so the caller may cast it to T[].
		public static Object[] FindObjectsOfType (Type type)
		{
			var found = EngineHost.Find (type).ToArray ();
			var array = Array.CreateInstance (type, found.Length);
			Array.Copy (found, array, found.Length);
			return (Object[])array;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { name = name, gameObject = this };
			components.Add (transform);
			EngineHost.objects.Add (this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only Awake runs here, through EngineHost.Wake, while Unity also sends OnEnable and
		/// OnDisable.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
			EngineHost.Wake (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			var component = new T { name = name, gameObject = this };
			components.Add (component);
			EngineHost.Wake (this);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		/// <summary>
		/// A plain field that a parent never changes, unlike Unity, where position is in world
		/// space and follows the parent transform.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation;

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Matrix4x4 localToWorldMatrix => new Matrix4x4 (position, rotation);
		public Transform GetChild (int index) => children [index];
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) => EngineHost.StartCoroutine (this, routine);
	}
}
