// Stand-in for the Unity engine's player loop (not available here): the build list, scene loads,
// Awake/Start/Update, coroutines, key releases and messages, run by the example in the engine's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1f / 60;
		public static bool quit;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static Scene activeScene;
		internal static string[] buildList = new string[0];
		static Action<string> buildScene;
		static bool building;
		static int frame;
		static (int index, AsyncOperation operation)? pendingLoad;
		static HashSet<KeyCode> released = new HashSet<KeyCode> (), keysUp = new HashSet<KeyCode> ();
		static readonly List<Routine> routines = new List<Routine> ();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
			public int frame;
		}

		/// <summary>The scene names by build index, and what builds a scene's objects by its name.</summary>
		public static void Install (string[] scenes, Action<string> build)
		{
			buildList = scenes;
			buildScene = build;
		}

		public static IEnumerable<GameObject> Objects => objects;

		/// <summary>The key is up during the next frame.</summary>
		public static void ReleaseKey (KeyCode key) => released.Add (key);
		internal static bool IsKeyUp (KeyCode key) => keysUp.Contains (key);

		internal static IEnumerable<Component> Find (Type type) =>
			objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).Where (type.IsInstanceOfType);

		internal static void RequestLoad (int index, AsyncOperation operation) => pendingLoad = (index, operation);

		/// <summary>Destroys the scene's objects and their coroutines, builds the scene, then wakes its active objects.</summary>
		public static void Load (int index)
		{
			foreach (var o in objects) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
			}
			objects.Clear ();
			routines.Clear ();
			activeScene = new Scene (buildList [index], index);
			building = true;
			buildScene (activeScene.name);
			building = false;
			objects.ToList ().ForEach (Wake);
		}

		/// <summary>Awake for the components of an object that has become active in the hierarchy, and of its children.</summary>
		internal static void Wake (GameObject o)
		{
			if (building || !o.activeInHierarchy)
				return;
			foreach (var b in o.components.OfType<MonoBehaviour> ().Where (b => !b.awoken).ToList ()) {
				b.awoken = true;
				Call (b, "Awake");
			}
			o.transform.children.ToList ().ForEach (c => Wake (c.gameObject));
		}

		/// <summary>One frame: Start where due, Update, coroutines, then a requested scene load; true when it loaded one.</summary>
		public static bool Frame ()
		{
			frame++;
			(keysUp, released) = (released, keysUp);
			foreach (var b in Behaviours ().Where (b => b.awoken && !b.started && b.gameObject.activeInHierarchy)) {
				b.started = true;
				Call (b, "Start");
			}
			foreach (var b in Behaviours ().Where (b => b.started && b.gameObject.activeInHierarchy))
				Call (b, "Update");
			foreach (var r in routines.ToList ()) {
				if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
					routines.Remove (r);
				else if (r.frame != frame && (r.wait -= Time.deltaTime) <= 0)
					Guard (() => Step (r));
			}
			keysUp.Clear ();
			if (pendingLoad is var (index, operation)) {
				pendingLoad = null;
				Load (index);
				operation.isDone = true;
				return true;
			}
			return false;
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / FrameTime); i++)
				Frame ();
		}

		/// <summary>Sends a message (OnTriggerEnter, OnDrawGizmos) to the scripts of these objects that are active.</summary>
		public static void Send (IEnumerable<GameObject> targets, string message, params object[] args)
		{
			foreach (var b in targets.Where (o => o.activeInHierarchy).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ())
				Call (b, message, args);
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body)
		{
			var r = new Routine { owner = owner, body = body, frame = frame };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			if (r.body.MoveNext ())
				r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
			else
				routines.Remove (r);
		}

		static List<MonoBehaviour> Behaviours () => objects.SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();

		static void Call (MonoBehaviour b, string message, params object[] args)
		{
			var method = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				Guard (() => method.Invoke (b, args));
		}

		// As the engine does, an exception in a script is logged and the frame goes on.
		static void Guard (Action action)
		{
			try {
				action ();
			} catch (Exception e) {
				Console.Error.WriteLine ((e as TargetInvocationException)?.InnerException ?? e);
			}
		}
	}
}
