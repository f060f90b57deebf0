// Stand-ins for Unity's value types and math helpers: Unity cannot run here.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0.0f, 0.0f, 0.0f);

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public static readonly Color white = new Color(1.0f, 1.0f, 1.0f);

		public Color(float r, float g, float b, float a = 1.0f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Keyframe
	{
		public float time, value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve
	{
		Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		// Linear between the keys, flat outside them.
		public float Evaluate(float time)
		{
			if(time <= keys[0].time) return keys[0].value;
			for(int i = 1; i < keys.Length; i++)
			{
				if(time > keys[i].time) continue;
				// Unlike this stub, Unity blends between keys along their tangents, so keys built
				// with zero tangents ease in and out rather than moving straight.
				float ratio = (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time);
				return keys[i - 1].value + (keys[i].value - keys[i - 1].value) * ratio;
			}
			return keys[keys.Length - 1].value;
		}
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) { return (int)System.Math.Round(f); }
		public static int CeilToInt(float f) { return (int)System.Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)System.Math.Floor(f); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		// From min, up to but not including max.
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1.0f;
		public static int frameCount;

		internal static void Reset()
		{
			deltaTime = time = 0.0f;
			timeScale = 1.0f;
			frameCount = 0;
		}

		internal static void Advance()
		{
			// This stub assumes a fixed 60 frames a second. Unity measures the real frame time
			// instead, then scales it by timeScale.
			deltaTime = timeScale / 60.0f;
			time += deltaTime;
			frameCount++;
		}
	}
}
