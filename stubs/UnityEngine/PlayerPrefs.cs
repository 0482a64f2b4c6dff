// Stand-in for the Unity engine's PlayerPrefs (not available here): typed values kept in PlayerPrefs.txt
// in the working folder, a line a key, so that a restart keeps them.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> values;

		static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object> ();
					foreach (var line in File.Exists (FileName) ? File.ReadAllLines (FileName) : new string[0]) {
						var part = line.Split ('\t');
						values [part [0]] = part [1] == "int" ? int.Parse (part [2], CultureInfo.InvariantCulture) : (object)float.Parse (part [2], CultureInfo.InvariantCulture);
					}
				}
				return values;
			}
		}

		// A key stored with another type reads as the default, as in Unity.
		static T Get<T> (string key, T defaultValue) => Values.TryGetValue (key, out var v) && v is T t ? t : defaultValue;

		static void Set (string key, object value)
		{
			Values [key] = value;
			Save ();
		}

		static void Save () => File.WriteAllLines (FileName, Values.Select (p =>
			p.Key + "\t" + (p.Value is int ? "int" : "float") + "\t" + string.Format (CultureInfo.InvariantCulture, "{0}", p.Value)));

		public static int GetInt (string key, int defaultValue = 0) => Get (key, defaultValue);
		public static float GetFloat (string key, float defaultValue = 0) => Get (key, defaultValue);
		public static void SetInt (string key, int value) => Set (key, value);
		public static void SetFloat (string key, float value) => Set (key, value);
		public static bool HasKey (string key) => Values.ContainsKey (key);

		public static void DeleteAll ()
		{
			Values.Clear ();
			Save ();
		}
	}
}
