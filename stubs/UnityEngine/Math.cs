// Stand-in for the Unity engine's math types (Vector3, Quaternion, Mathf, Random), on
// System.Numerics; Euler angles in degrees, applied z, then x, then y.
using System;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;

	public Vector3 (float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	Vector3 (N.Vector3 v) : this(v.X, v.Y, v.Z) { }

	internal N.Vector3 n { get { return new N.Vector3(x, y, z); } }

	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.n + b.n); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.n - b.n); }
	public static Vector3 operator - (Vector3 a) { return new Vector3(-a.n); }
	public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.n * f); }
	public static Vector3 operator * (float f, Vector3 a) { return new Vector3(a.n * f); }
	public static Vector3 operator * (Quaternion q, Vector3 v) { return new Vector3(N.Vector3.Transform(v.n, q.q)); }
}

public struct Quaternion {
	internal N.Quaternion q;

	Quaternion (N.Quaternion q) {
		this.q = q;
	}

	public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

	public static Quaternion Euler (float x, float y, float z) {
		return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y / Mathf.Rad2Deg, x / Mathf.Rad2Deg, z / Mathf.Rad2Deg));
	}

	public static Quaternion Euler (Vector3 euler) {
		return Euler(euler.x, euler.y, euler.z);
	}

	public static Quaternion AngleAxis (float angle, Vector3 axis) {
		return new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.n), angle / Mathf.Rad2Deg));
	}

	public static Quaternion Inverse (Quaternion a) {
		return new Quaternion(N.Quaternion.Inverse(a.q));
	}

	public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
		return new Quaternion(N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0, 1)));
	}

	public static Quaternion operator * (Quaternion a, Quaternion b) {
		return new Quaternion(a.q * b.q);
	}

	/// <summary>Degrees in [0, 360).</summary>
	public Vector3 eulerAngles {
		get {
			float x = q.X, y = q.Y, z = q.Z, w = q.W;
			return new Vector3(Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
				Degrees(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
				Degrees(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
		}
	}

	static float Degrees (float radians) {
		return (radians * Mathf.Rad2Deg % 360 + 360) % 360;
	}
}

public static class Mathf {
	public const float Rad2Deg = 180 / MathF.PI;

	public static float Pow (float f, float p) { return MathF.Pow(f, p); }
	public static float Atan2 (float y, float x) { return MathF.Atan2(y, x); }
	public static float Min (float a, float b) { return Math.Min(a, b); }
	public static float Max (float a, float b) { return Math.Max(a, b); }
	public static float Clamp (float value, float min, float max) { return Math.Clamp(value, min, max); }
}

public static class Random {
	static System.Random source = new System.Random();

	/// <summary>max excluded.</summary>
	public static int Range (int min, int max) {
		return source.Next(min, max);
	}

	public static float Range (float min, float max) {
		// Unity's float Range can return max; here NextDouble stays below 1, so max is never
		// returned.
		return min + (float)source.NextDouble() * (max - min);
	}
}
