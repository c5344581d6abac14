// Stand-in for Unity's value types and helpers (Vector3, Bounds, Mathf, Random, Screen, Debug),
// written from the game's calls; not Unity's code.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3 (0, 0, 0); }
		}

		public static Vector3 one {
			get { return new Vector3 (1, 1, 1); }
		}

		public static Vector3 forward {
			get { return new Vector3 (0, 0, 1); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public override string ToString ()
		{
			return FormattableString.Invariant ($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds (Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Abs (float f)
		{
			return Math.Abs (f);
		}

		public static float Sqrt (float f)
		{
			return (float)Math.Sqrt (f);
		}

		public static float Atan2 (float y, float x)
		{
			return (float)Math.Atan2 (y, x);
		}

		public static float Cos (float f)
		{
			return (float)Math.Cos (f);
		}

		public static float Sin (float f)
		{
			return (float)Math.Sin (f);
		}

		public static int FloorToInt (float f)
		{
			return (int)Math.Floor (f);
		}
	}

	public static class Random
	{
		private static System.Random _random = new System.Random ();

		// The max is excluded.
		public static int Range (int min, int max)
		{
			return _random.Next (min, max);
		}
	}

	// The host's window: 1280 by 800 pixels.
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 800;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}

		public static void LogError (object message)
		{
			// Prints to standard output with an "Error: " prefix, where Unity logs an error entry.
			Console.WriteLine ("Error: " + message);
		}
	}
}
