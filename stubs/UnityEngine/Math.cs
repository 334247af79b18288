// Stand-in for the Unity engine (UnityEngine): the vector, rotation and number types that the
// game uses. Rotations are turns about z only, as in a 2D game.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

		public override string ToString() => $"({x:F2}, {y:F2})";
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity => new Quaternion { w = 1 };

		public static Quaternion Euler(float x, float y, float z)
		{
			float half = z * Mathf.Deg2Rad / 2;
			return new Quaternion { z = MathF.Sin(half), w = MathF.Cos(half) };
		}

		/// <summary>The turn about z in degrees, from 0 up to 360.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				float angle = 2 * MathF.Atan2(z, w) * Mathf.Rad2Deg;
				angle %= 360;
				return new Vector3(0, 0, angle < 0 ? angle + 360 : angle);
			}
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;
		public const float Rad2Deg = 180 / MathF.PI;

		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed)
		{
			random = new System.Random(seed);
		}

		/// <summary>An int from min up to max, max excluded.</summary>
		public static int Range(int min, int max) => random.Next(min, max);

		/// <summary>A float from min to max.</summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
