// The start: plays the engine's part. It loads the Home scene, runs the frames and takes the player's
// input as typed commands, one a line (README lists them).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null && Run (line))
			;
	}

	/// <summary>The game starts at Home (build index 0) and runs its first frame.</summary>
	public static void Start ()
	{
		Scenes.Install ();
		EngineHost.Load (0);
		EngineHost.Frame ();
	}

	/// <summary>Runs one command and at least one frame after it (none after a look); false once the game is to end.</summary>
	public static bool Run (string line)
	{
		var words = line.Trim ().Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		try {
			switch (words [0]) {
			case "quit":
				return false;
			case "wait":
				EngineHost.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
				return !EngineHost.quit;
			case "key":
				EngineHost.ReleaseKey (Enum.Parse<KeyCode> (words [1]));
				break;
			case "set":
				var slider = (Slider)Member (words [1], out var target).GetValue (target);
				slider.value = float.Parse (words [2], CultureInfo.InvariantCulture);
				Scenes.onValueChanged [slider] ();
				break;
			case "finish":
				var car = LevelManager.StaticInstance.playerCar.GetComponent<Collider> ();
				EngineHost.Send (new [] { Find<FinishLine> ().gameObject }, "OnTriggerEnter", car);
				break;
			case "gizmos":
				EngineHost.Send (EngineHost.Objects.ToList (), "OnDrawGizmos");
				break;
			case "open":
				EngineHost.Objects.First (o => o.name == words [1]).SetActive (true);
				break;
			case "show":
				Show ();
				return true;
			default:
				Press (words [0], words.Skip (1).FirstOrDefault ());
				break;
			}
		} catch (Exception e) {
			Console.Error.WriteLine ((e as System.Reflection.TargetInvocationException)?.InnerException ?? e);
		}
		// A loaded scene runs its first frame too, as the engine does before it draws the scene.
		while (EngineHost.Frame ())
			;
		return !EngineHost.quit;
	}

	/// <summary>The scene's component of type T, on an inactive object too.</summary>
	public static T Find<T> () where T : Component => (T)Find (typeof (T));

	static Component Find (Type type) =>
		EngineHost.Objects.SelectMany (o => o.GetComponents<Component> ()).FirstOrDefault (type.IsInstanceOfType)
		?? throw new ArgumentException ("No " + type.Name + " in scene " + SceneManager.GetActiveScene ().name);

	// "Type.member": the scene's component of that type, and the member's name.
	static Component Target (string name, out string member)
	{
		var part = name.Split ('.');
		member = part [1];
		return Find (typeof (MainMenu).Assembly.GetType (part [0]) ?? throw new ArgumentException ("No type " + part [0]));
	}

	static System.Reflection.FieldInfo Member (string name, out Component target)
	{
		target = Target (name, out var field);
		return target.GetType ().GetField (field) ?? throw new ArgumentException ("No field " + name);
	}

	/// <summary>A button: calls the public method on the scene's component, with its one argument if it takes one.</summary>
	static void Press (string name, string argument)
	{
		var target = Target (name, out var member);
		var method = target.GetType ().GetMethod (member) ?? throw new ArgumentException ("No method " + name);
		var args = method.GetParameters ().Select (p => Convert.ChangeType (argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
		method.Invoke (target, args);
	}

	static void Show ()
	{
		Console.WriteLine ("scene " + SceneManager.GetActiveScene ().name);
		foreach (var o in EngineHost.Objects.Where (o => o.activeInHierarchy)) {
			var path = o.name;
			for (var p = o.transform.parent; p != null; p = p.parent)
				path = p.gameObject.name + "/" + path;
			Console.WriteLine (path + string.Concat (o.GetComponents<Component> ().Select (c =>
				c is Transform at ? (at.position.Equals (Vector3.zero) ? "" : " at " + at.position)
				: c is Text t ? " text \"" + t.text + "\""
				: c is Image i ? " fill " + i.fillAmount + (i.sprite != null ? " sprite " + i.sprite.name : "")
				: c is Slider s ? " value " + s.value
				: c is AudioSource a ? " volume " + a.volume + (a.mute ? " mute" : "") : "")));
		}
		Console.WriteLine ("timeScale " + Time.timeScale + ", AudioListener volume " + AudioListener.volume + " pause " + AudioListener.pause);
		foreach (var line in File.Exists ("PlayerPrefs.txt") ? File.ReadAllLines ("PlayerPrefs.txt") : new string [0])
			Console.WriteLine ("PlayerPrefs " + line);
	}
}
