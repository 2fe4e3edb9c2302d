// Stand-in for the Unity engine's maths types: vectors, a rotation that holds its Euler angles,
// Mathf and Random, with only the members that the game's scripts and the start call.
using System;
using System.Globalization;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude => (float)Math.Sqrt (x * x + y * y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0f, 0f, 0f);
		public static Vector3 one => new Vector3 (1f, 1f, 1f);

		/// <summary>
		/// Any index other than 0 or 1 gives z in this stub, unlike Unity, which throws for an
		/// index outside 0 to 2.
		/// </summary>
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float sqrMagnitude => x * x + y * y + z * z;

		public static float SqrMagnitude (Vector3 v) => v.sqrMagnitude;
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01 (t);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 a) => new Vector3 (-a.x, -a.y, -a.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public override string ToString () => string.Format (CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
	}

	public struct Vector4 {
		public float x, y, z, w;

		public Vector4 (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Quaternion {
		/// <summary>
		/// The rotation is kept only as Euler angles in this stub, unlike Unity, which stores four
		/// components and derives the angles.
		/// </summary>
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion ();
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
		public static int Clamp (int value, int min, int max) => value < min ? min : value > max ? max : value;
		public static float Clamp01 (float value) => Clamp (value, 0f, 1f);
		public static int Max (int a, int b) => Math.Max (a, b);
		public static float Abs (float f) => Math.Abs (f);
		public static float Pow (float f, float p) => (float)Math.Pow (f, p);
		public static float Lerp (float a, float b, float t) => a + (b - a) * Clamp01 (t);

		public static float MoveTowards (float current, float target, float maxDelta) =>
			Math.Abs (target - current) <= maxDelta ? target : current + Math.Sign (target - current) * maxDelta;
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();

		/// <summary>
		/// Integer range: the maximum is left out.
		/// </summary>
		public static int Range (int min, int max) => random.Next (min, max);

		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}
}
