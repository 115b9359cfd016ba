// Plain stand-in for the Unity engine, which can't run here: the vector, rotation, colour and
// random number types that the game's scripts use.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public static readonly Vector2 zero = new Vector2(0, 0);
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public static readonly Vector3 up = new Vector3(0, 1, 0);
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float sqrMagnitude { get { return x * x + y * y + z * z; } }

		public Vector3 normalized
		{
			get
			{
				float magnitude = (float)Math.Sqrt(sqrMagnitude);
				return magnitude > 1e-5f ? this * (1 / magnitude) : zero;
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString()
		{
			return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion { w = 1 };
		public float x, y, z, w;

		/// <summary>
		/// Rotates about z, then x, then y, by the given degrees.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			float half = Mathf.PI / 360;
			float cx = Mathf.Cos(x * half), sx = Mathf.Sin(x * half);
			float cy = Mathf.Cos(y * half), sy = Mathf.Sin(y * half);
			float cz = Mathf.Cos(z * half), sz = Mathf.Sin(z * half);
			return new Quaternion
			{
				x = cy * sx * cz + sy * cx * sz,
				y = sy * cx * cz - cy * sx * sz,
				z = cy * cx * sz - sy * sx * cz,
				w = cy * cx * cz + sy * sx * sz
			};
		}
	}

	public struct Matrix4x4
	{
		// Row by row: m[row * 4 + column].
		public float[] m;

		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			return new Matrix4x4
			{
				m = new float[]
				{
					(1 - 2 * (y * y + z * z)) * s.x, 2 * (x * y - z * w) * s.y, 2 * (x * z + y * w) * s.z, pos.x,
					2 * (x * y + z * w) * s.x, (1 - 2 * (x * x + z * z)) * s.y, 2 * (y * z - x * w) * s.z, pos.y,
					2 * (x * z - y * w) * s.x, 2 * (y * z + x * w) * s.y, (1 - 2 * (x * x + y * y)) * s.z, pos.z,
					0, 0, 0, 1
				}
			};
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public static readonly Color black = new Color(0, 0, 0, 1);
		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color magenta = new Color(1, 0, 1, 1);
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Floor(float f) { return (float)Math.Floor(f); }

		/// <summary>
		/// Equal within a millionth of the larger magnitude, or a few float epsilons near zero.
		/// </summary>
		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			// NextDouble is below 1, so this never returns max; Unity's float Range can return
			// max.
			return min + (float)random.NextDouble() * (max - min);
		}

		/// <summary>
		/// The maximum is left out: 0 to count - 1.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}
}
