// Stand-in for the Unity engine's math types (UnityEngine): the members the game's scripts call.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		internal N.Vector3 V => new N.Vector3(x, y, z);
		internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		internal static float Dot(Vector3 a, Vector3 b) => N.Vector3.Dot(a.V, b.V);
		public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.V, b.V);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp(t, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => From(a.V + b.V);
		public static Vector3 operator -(Vector3 a, Vector3 b) => From(a.V - b.V);
		public static Vector3 operator *(Vector3 a, float f) => From(a.V * f);
		public static Vector3 operator *(float f, Vector3 a) => a * f;
		public static Vector3 operator /(Vector3 a, float f) => From(a.V / f);
		public override string ToString() => FormattableString.Invariant($"({x:0.00}, {y:0.00}, {z:0.00})");
	}

	public struct Quaternion {
		const float D = MathF.PI / 180;
		internal N.Quaternion q;
		Quaternion(N.Quaternion q) { this.q = q; }
		internal static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		// Turns about Z, then X, then Y, in degrees.
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * D, x * D, z * D));
		public static Quaternion Euler(Vector3 v) => Euler(v.x, v.y, v.z);
		/// <summary>
		/// The up argument is ignored and the roll is always zero in this stub; Unity's
		/// LookRotation uses up to set the roll.
		/// </summary>
		public static Quaternion LookRotation(Vector3 f, Vector3 up) => Euler(-MathF.Atan2(f.y, MathF.Sqrt(f.x * f.x + f.z * f.z)) / D, MathF.Atan2(f.x, f.z) / D, 0);
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp(t, 0, 1)));
		internal static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion a, Vector3 v) => Vector3.From(N.Vector3.Transform(v.V, a.q));
		public Vector3 eulerAngles { get {
			Vector3 f = this * Vector3.forward, r = this * new Vector3(1, 0, 0), u = this * Vector3.up;
			return new Vector3(Mathf.Repeat(MathF.Asin(Mathf.Clamp(-f.y, -1, 1)) / D, 360), Mathf.Repeat(MathF.Atan2(f.x, f.z) / D, 360), Mathf.Repeat(MathF.Atan2(r.y, u.y) / D, 360));
		} }
	}

	public static class Mathf {
		public static float Abs(float v) => MathF.Abs(v);
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);
		public static float Repeat(float t, float length) { float r = t - MathF.Floor(t / length) * length; return r >= length ? 0 : r; }
		public static float LerpAngle(float a, float b, float t) {
			float d = Repeat(b - a, 360);
			return Lerp(a, a + (d > 180 ? d - 360 : d), t);
		}
	}

	public static class Random {
		static readonly System.Random r = new System.Random();
		public static int Range(int min, int max) => r.Next(min, max);
		public static float Range(float min, float max) => min + (float)(r.Next() / (double)(int.MaxValue - 1)) * (max - min);
		public static Vector3 insideUnitSphere { get {
			Vector3 v;
			do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (Vector3.Dot(v, v) > 1);
			return v;
		} }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color grey => new Color(0.5f, 0.5f, 0.5f);
		public static Color red => new Color(1, 0, 0);
		public override string ToString() => FormattableString.Invariant($"RGBA({r:0.0}, {g:0.0}, {b:0.0}, {a:0.0})");
	}
}
