// Stand-in for the Unity engine (not available here): values, time, input, audio, colliders, gizmos and
// the printing services. Only the members that src/ and example/ call.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3 (0, 0, 0);

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	/// <summary>Kept as the Euler angles it was made from.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };
	}

	public struct Matrix4x4
	{
		System.Numerics.Matrix4x4 value;

		// Rotation (z, then x, then y, as Unity applies Euler angles), then translation.
		internal Matrix4x4 (Vector3 position, Quaternion rotation)
		{
			var e = rotation.eulerAngles;
			const float rad = MathF.PI / 180;
			value = System.Numerics.Matrix4x4.CreateFromYawPitchRoll (e.y * rad, e.x * rad, e.z * rad)
				* System.Numerics.Matrix4x4.CreateTranslation (position.x, position.y, position.z);
		}

		internal Vector3 MultiplyPoint (Vector3 point)
		{
			var v = System.Numerics.Vector3.Transform (new System.Numerics.Vector3 (point.x, point.y, point.z), value);
			return new Vector3 (v.X, v.Y, v.Z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public static class Mathf
	{
		public static float Floor (float f) => MathF.Floor (f);
		public static int FloorToInt (float f) => (int)MathF.Floor (f);
	}

	public static class Time
	{
		public static float timeScale = 1;
		/// <summary>
		/// A fixed 1/60 s per frame, scaled by timeScale; in Unity, deltaTime follows the real
		/// length of each frame.
		/// </summary>
		public static float deltaTime => EngineHost.FrameTime * timeScale;
	}

	/// <summary>
	/// Only these two keys exist in this stub, unlike Unity's full key list.
	/// </summary>
	public enum KeyCode { Escape, R }

	public static class Input
	{
		public static bool GetKeyUp (KeyCode key) => EngineHost.IsKeyUp (key);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Reads 0.9 from the request until the load finishes, where Unity climbs from 0 toward 0.9
		/// while loading.
		/// </summary>
		public float progress => isDone ? 1 : 0.9f;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Application
	{
		public static void OpenURL (string url) => Console.WriteLine ("Application.OpenURL " + url);

		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit");
			EngineHost.quit = true;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
		public static bool pause;
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool mute;
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3 (1, 1, 1);
	}

	/// <summary>Renderer stand-in: a drawn cube is printed.</summary>
	public static class Gizmos
	{
		public static Matrix4x4 matrix;
		public static Color color;

		public static void DrawCube (Vector3 center, Vector3 size) =>
			Console.WriteLine ("Gizmos.DrawCube size " + size + " color " + color + " at " + matrix.MultiplyPoint (center));
	}

	public class Sprite : Object
	{
	}

	public class HideInInspector : Attribute
	{
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName)
		{
		}
	}
}
