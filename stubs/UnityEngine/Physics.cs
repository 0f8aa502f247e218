// Stand-in for the game engine's physics: the layer collision matrix and trigger colliders. Bounds
// are world-space boxes around the collider; the engine loop (Engine.cs) sends OnTriggerEnter and
// OnTriggerStay from them.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The layer collision matrix: pairs of layers whose colliders never touch.
	/// </summary>
	public static class Physics
	{
		private static readonly bool[,] ms_Ignored = new bool[32, 32];

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			ms_Ignored[layer1, layer2] = ignore;
			ms_Ignored[layer2, layer1] = ignore;
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			return ms_Ignored[layer1, layer2];
		}

		internal static void Clear()
		{
			System.Array.Clear(ms_Ignored, 0, ms_Ignored.Length);
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		// A local box turned into a world box that holds it.
		internal Bounds WorldBox(Vector3 Centre, Vector3 HalfSize)
		{
			Vector3 Scale = transform.lossyScale;
			Vector3 Half = new Vector3(Math.Abs(HalfSize.x * Scale.x), Math.Abs(HalfSize.y * Scale.y), Math.Abs(HalfSize.z * Scale.z));
			Quaternion Rotation = transform.rotation;
			Vector3 X = Rotation * new Vector3(Half.x, 0, 0);
			Vector3 Y = Rotation * new Vector3(0, Half.y, 0);
			Vector3 Z = Rotation * new Vector3(0, 0, Half.z);
			Vector3 Extents = new Vector3(Math.Abs(X.x) + Math.Abs(Y.x) + Math.Abs(Z.x), Math.Abs(X.y) + Math.Abs(Y.y) + Math.Abs(Z.y), Math.Abs(X.z) + Math.Abs(Y.z) + Math.Abs(Z.z));
			return new Bounds(transform.TransformPoint(Centre), Extents * 2);
		}
	}

	public class BoxCollider : Collider
	{
		[SerializeField] private Vector3 m_Center = Vector3.zero;
		[SerializeField] private Vector3 m_Size = Vector3.one;

		public Vector3 center
		{
			get { return m_Center; }
			set { m_Center = value; }
		}

		public Vector3 size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		public override Bounds bounds
		{
			get { return WorldBox(m_Center, m_Size * 0.5f); }
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		public override Bounds bounds
		{
			get
			{
				Vector3 Scale = transform.lossyScale;
				float Radius = radius * Math.Max(Math.Abs(Scale.x), Math.Max(Math.Abs(Scale.y), Math.Abs(Scale.z)));
				return new Bounds(transform.TransformPoint(center), new Vector3(Radius, Radius, Radius) * 2);
			}
		}
	}
}
