// Stand-in for the game engine's math types: vectors, quaternions (Euler angles in degrees, applied
// Z, then X, then Y), Mathf, colours, rectangles, bounds, animation curves and Random.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override string ToString()
		{
			return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")";
		}
	}

	[Serializable]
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

		/// <summary>
		/// Read-only here; Unity's Vector3 indexer can also set a component.
		/// </summary>
		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return x;
					case 1: return y;
					case 2: return z;
				}
				throw new IndexOutOfRangeException("Invalid Vector3 index!");
			}
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

		public float sqrMagnitude
		{
			get { return x * x + y * y + z * z; }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(sqrMagnitude); }
		}

		public static float Angle(Vector3 from, Vector3 to)
		{
			float Denominator = (float)Math.Sqrt(from.sqrMagnitude * to.sqrMagnitude);
			if (Denominator < 1e-15f)
			{
				return 0;
			}
			float Dot = Mathf.Clamp((from.x * to.x + from.y * to.y + from.z * to.z) / Denominator, -1, 1);
			return (float)(Math.Acos(Dot) * 180.0 / Math.PI);
		}

		public static Vector3 ClampMagnitude(Vector3 vector, float maxLength)
		{
			float Length = vector.magnitude;
			if (Length > maxLength)
			{
				return vector * (maxLength / Length);
			}
			return vector;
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
			return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
		}
	}

	[Serializable]
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		internal bool IsIdentity
		{
			get { return x == 0 && y == 0 && z == 0 && (w == 1 || w == -1); }
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return AxisHalf(0, y) * AxisHalf(1, x) * AxisHalf(2, z);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		// A rotation about one axis (0 = y, 1 = x, 2 = z); whole quarter turns are exact.
		private static Quaternion AxisHalf(int Axis, float Degrees)
		{
			double Half = (Degrees % 360.0) * Math.PI / 360.0;
			float S = (float)Math.Sin(Half);
			float C = (float)Math.Cos(Half);
			if (Degrees % 360.0 == 0)
			{
				S = 0;
				C = 1;
			}
			switch (Axis)
			{
				case 0: return new Quaternion(0, S, 0, C);
				case 1: return new Quaternion(S, 0, 0, C);
				default: return new Quaternion(0, 0, S, C);
			}
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public Vector3 eulerAngles
		{
			get
			{
				float M12 = 2 * (y * z - w * x);
				float SinX = Mathf.Clamp(-M12, -1, 1);
				double X = Math.Asin(SinX);
				double Y;
				double Z;
				if (Math.Abs(SinX) < 0.9999999)
				{
					Y = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
					Z = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
				}
				else
				{
					Y = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
					Z = 0;
				}
				return new Vector3(Normalise(X), Normalise(Y), Normalise(Z));
			}
		}

		private static float Normalise(double Radians)
		{
			double Degrees = Radians * 180.0 / Math.PI;
			Degrees %= 360.0;
			if (Degrees < 0)
			{
				Degrees += 360.0;
			}
			return (float)Degrees;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			if (q.IsIdentity)
			{
				return v;
			}
			float X2 = q.x * 2, Y2 = q.y * 2, Z2 = q.z * 2;
			float XX = q.x * X2, YY = q.y * Y2, ZZ = q.z * Z2;
			float XY = q.x * Y2, XZ = q.x * Z2, YZ = q.y * Z2;
			float WX = q.w * X2, WY = q.w * Y2, WZ = q.w * Z2;
			return new Vector3(
				(1 - (YY + ZZ)) * v.x + (XY - WZ) * v.y + (XZ + WY) * v.z,
				(XY + WZ) * v.x + (1 - (XX + ZZ)) * v.y + (YZ - WX) * v.z,
				(XZ - WY) * v.x + (YZ + WX) * v.y + (1 - (XX + YY)) * v.z);
		}
	}

	public struct Mathf
	{
		public const float PI = 3.1415927f;

		public static float Abs(float f) { return Math.Abs(f); }
		public static int Abs(int value) { return Math.Abs(value); }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }

		public static bool Approximately(float a, float b)
		{
			return Math.Abs(b - a) < Math.Max(1E-06f * Math.Max(Math.Abs(a), Math.Abs(b)), float.Epsilon * 8);
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : (value > max ? max : value);
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : (value > max ? max : value);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp(t, 0, 1);
		}

		public static float LerpAngle(float a, float b, float t)
		{
			// The difference is taken the short way round, between -180 and 180 degrees.
			float Difference = ((b - a) % 360 + 540) % 360 - 180;
			// A difference of exactly 180 degrees comes out as -180 here, for example a = 0, b =
			// 180, t = 0.5 gives -90, while Unity's LerpAngle keeps +180 and gives 90.
			return a + Difference * Clamp(t, 0, 1);
		}

		public static float SmoothStep(float from, float to, float t)
		{
			t = Clamp(t, 0, 1);
			t = -2.0f * t * t * t + 3.0f * t * t;
			return to * t + from * (1.0f - t);
		}
	}

	[Serializable]
	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	[Serializable]
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		/// <summary>
		/// The strict comparison means boxes that only touch do not intersect here; Unity's
		/// Bounds.Intersects counts touching faces as intersecting.
		/// </summary>
		internal bool Intersects(Bounds Other)
		{
			return Math.Abs(center.x - Other.center.x) * 2 < size.x + Other.size.x
				&& Math.Abs(center.y - Other.center.y) * 2 < size.y + Other.size.y
				&& Math.Abs(center.z - Other.center.z) * 2 < size.z + Other.size.z;
		}
	}

	[Serializable]
	public struct Keyframe
	{
		[SerializeField] private float m_Time;
		[SerializeField] private float m_Value;
		[SerializeField] private float m_InTangent;
		[SerializeField] private float m_OutTangent;

		public Keyframe(float time, float value) : this(time, value, 0, 0)
		{
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			m_Time = time;
			m_Value = value;
			m_InTangent = inTangent;
			m_OutTangent = outTangent;
		}

		public float time { get { return m_Time; } set { m_Time = value; } }
		public float value { get { return m_Value; } set { m_Value = value; } }
		public float inTangent { get { return m_InTangent; } set { m_InTangent = value; } }
		public float outTangent { get { return m_OutTangent; } set { m_OutTangent = value; } }
	}

	/// <summary>
	/// Keys joined by cubic Hermite segments with the keys' tangents; held flat before the first
	/// key and after the last.
	/// </summary>
	[Serializable]
	public class AnimationCurve
	{
		[SerializeField] private Keyframe[] m_Keys;

		public AnimationCurve()
		{
			m_Keys = new Keyframe[0];
		}

		public AnimationCurve(params Keyframe[] keys)
		{
			m_Keys = (Keyframe[])keys.Clone();
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			// When timeStart equals timeEnd the slope here is infinite or NaN; Unity instead
			// returns a curve with one key.
			float Slope = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0, Slope), new Keyframe(timeEnd, valueEnd, Slope, 0));
		}

		public Keyframe[] keys
		{
			get { return (Keyframe[])m_Keys.Clone(); }
			set { m_Keys = (Keyframe[])value.Clone(); }
		}

		public int length
		{
			get { return m_Keys.Length; }
		}

		public float Evaluate(float time)
		{
			if (m_Keys.Length == 0)
			{
				return 0;
			}
			if (time <= m_Keys[0].time)
			{
				return m_Keys[0].value;
			}
			for (int i = 1; i < m_Keys.Length; ++i)
			{
				Keyframe A = m_Keys[i - 1];
				Keyframe B = m_Keys[i];
				if (time <= B.time)
				{
					float Span = B.time - A.time;
					if (Span <= 0)
					{
						return B.value;
					}
					float T = (time - A.time) / Span;
					float T2 = T * T;
					float T3 = T2 * T;
					return (2 * T3 - 3 * T2 + 1) * A.value + (T3 - 2 * T2 + T) * Span * A.outTangent
						+ (-2 * T3 + 3 * T2) * B.value + (T3 - T2) * Span * B.inTangent;
				}
			}
			return m_Keys[m_Keys.Length - 1].value;
		}
	}

	public static class Random
	{
		private static System.Random ms_Random = new System.Random();

		public static void InitState(int seed)
		{
			// Seeds System.Random, so a given seed yields a different sequence from the one
			// Unity's generator gives.
			ms_Random = new System.Random(seed);
		}

		/// <summary>
		/// A whole number from min up to, but not including, max (min when they meet).
		/// </summary>
		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return ms_Random.Next(min, max);
		}

		/// <summary>
		/// A number from min to max, both included.
		/// </summary>
		public static float Range(float min, float max)
		{
			float T = (float)(ms_Random.Next(0, (1 << 24) + 1)) / (1 << 24);
			return min + (max - min) * T;
		}
	}
}
