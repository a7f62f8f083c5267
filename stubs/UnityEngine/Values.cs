// A plain stand-in for the game engine, not the engine: its value types and static services.
// Time runs in fixed steps of 1/50 s, Random is seeded so that runs repeat, and the host sets the
// keys held and reads what Debug.Log writes on standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public void Normalize() {
			float length = magnitude;
			this = length > 1e-5f ? this * (1 / length) : zero;
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (a - b).magnitude;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString() {
			return FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
		}
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b) : this(r, g, b, 1) {
		}

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	// Screen rectangles, with the origin at the top left.
	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector3 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	public static class Mathf {
		public static int Min(int a, int b) {
			return Math.Min(a, b);
		}
	}

	public static class Random {
		internal static System.Random generator = new System.Random(0);

		// The maximum is left out.
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}

		public static Vector3 insideUnitSphere {
			get {
				Vector3 point;
				do {
					point = new Vector3((float)generator.NextDouble() * 2 - 1, (float)generator.NextDouble() * 2 - 1, (float)generator.NextDouble() * 2 - 1);
				} while (point.magnitude > 1);
				return point;
			}
		}
	}

	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public enum KeyCode { A, D, W, S, LeftArrow, RightArrow, UpArrow, DownArrow }

	public static class Input {
		// The keys held, set by the host for the frames it runs.
		public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}
	}

	public static class Application {
		public static string loadedLevelName;
		internal static string nextLevel;

		// The level is loaded at the end of the frame.
		public static void LoadLevel(string name) {
			nextLevel = name;
		}
	}
}
