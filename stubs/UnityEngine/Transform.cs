// Stand-in for the game engine's Transform and RectTransform: a parent/child hierarchy with local
// and world position, rotation and scale. World values are worked out through the parents'
// transforms, so unrotated hierarchies give exact positions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self
	}

	public class Transform : Component, IEnumerable
	{
		private Vector3 m_LocalPosition = Vector3.zero;
		private Quaternion m_LocalRotation = Quaternion.identity;
		private Vector3 m_LocalScale = Vector3.one;
		// The Euler angles last set, kept so that reading them back gives the same numbers.
		private Vector3 m_EulerHint;
		private bool m_bHasEulerHint;

		private Transform m_Parent;
		private List<Transform> m_Children = new List<Transform>();

		internal Transform()
		{
		}

		internal void CopyLocalFrom(Transform Source)
		{
			m_LocalPosition = Source.m_LocalPosition;
			m_LocalRotation = Source.m_LocalRotation;
			m_LocalScale = Source.m_LocalScale;
			m_EulerHint = Source.m_EulerHint;
			m_bHasEulerHint = Source.m_bHasEulerHint;
			if (this is RectTransform && Source is RectTransform)
			{
				((RectTransform)this).sizeDelta = ((RectTransform)Source).sizeDelta;
			}
		}

		// Used when a RectTransform replaces a plain Transform on the same object.
		internal void TakeOver(Transform Old)
		{
			CopyLocalFrom(Old);
			m_Parent = Old.m_Parent;
			if (m_Parent != null)
			{
				m_Parent.m_Children[m_Parent.m_Children.IndexOf(Old)] = this;
			}
			m_Children = Old.m_Children;
			foreach (Transform Child in m_Children)
			{
				Child.m_Parent = this;
			}
		}

		// Appends under a parent with the local values kept.
		internal void AttachTo(Transform Parent)
		{
			if (m_Parent != null)
			{
				m_Parent.m_Children.Remove(this);
			}
			m_Parent = Parent;
			if (Parent != null)
			{
				Parent.m_Children.Add(this);
			}
		}

		public Transform parent
		{
			get { return m_Parent; }
			set { SetParent(value, true); }
		}

		public int childCount
		{
			get { return m_Children.Count; }
		}

		public Transform GetChild(int index)
		{
			// An index out of range throws the List's ArgumentOutOfRangeException here; Unity
			// throws its own out-of-bounds exception.
			return m_Children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return new List<Transform>(m_Children).GetEnumerator();
		}

		public Transform Find(string n)
		{
			Transform Current = this;
			foreach (string Part in n.Split('/'))
			{
				Transform Next = null;
				foreach (Transform Child in Current.m_Children)
				{
					if (Child.gameObject.name == Part)
					{
						Next = Child;
						break;
					}
				}
				if (Next == null)
				{
					return null;
				}
				Current = Next;
			}
			return Current;
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (parent == m_Parent)
			{
				return;
			}
			bool bWasActive = gameObject.activeInHierarchy;
			Vector3 Position = position;
			Quaternion Rotation = rotation;
			Vector3 Scale = lossyScale;

			AttachTo(parent);

			if (worldPositionStays)
			{
				position = Position;
				if (!(parent == null ? Rotation : Quaternion.Inverse(parent.rotation) * Rotation).Equals(m_LocalRotation))
				{
					rotation = Rotation;
				}
				Vector3 ParentScale = parent == null ? Vector3.one : parent.lossyScale;
				m_LocalScale = new Vector3(Divide(Scale.x, ParentScale.x), Divide(Scale.y, ParentScale.y), Divide(Scale.z, ParentScale.z));
			}
			Engine.OnHierarchyActivityChanged(gameObject, bWasActive);
		}

		private static float Divide(float A, float B)
		{
			return B == 0 ? A : A / B;
		}

		public Vector3 localPosition
		{
			get { return m_LocalPosition; }
			set { m_LocalPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return m_LocalRotation; }
			set
			{
				m_LocalRotation = value;
				m_bHasEulerHint = false;
			}
		}

		public Vector3 localScale
		{
			get { return m_LocalScale; }
			set { m_LocalScale = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return m_bHasEulerHint ? m_EulerHint : m_LocalRotation.eulerAngles; }
			set
			{
				m_LocalRotation = Quaternion.Euler(value);
				m_EulerHint = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
				m_bHasEulerHint = true;
			}
		}

		private static float Wrap(float Degrees)
		{
			Degrees %= 360.0f;
			return Degrees < 0 ? Degrees + 360.0f : Degrees;
		}

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 ParentScale = m_Parent == null ? Vector3.one : m_Parent.lossyScale;
				return new Vector3(ParentScale.x * m_LocalScale.x, ParentScale.y * m_LocalScale.y, ParentScale.z * m_LocalScale.z);
			}
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 TransformPoint(Vector3 Point)
		{
			Vector3 Scaled = new Vector3(Point.x * m_LocalScale.x, Point.y * m_LocalScale.y, Point.z * m_LocalScale.z);
			Vector3 Local = m_LocalPosition + m_LocalRotation * Scaled;
			return m_Parent == null ? Local : m_Parent.TransformPoint(Local);
		}

		public Vector3 InverseTransformPoint(Vector3 Point)
		{
			Vector3 InParent = m_Parent == null ? Point : m_Parent.InverseTransformPoint(Point);
			Vector3 Unrotated = Quaternion.Inverse(m_LocalRotation) * (InParent - m_LocalPosition);
			return new Vector3(Divide(Unrotated.x, m_LocalScale.x), Divide(Unrotated.y, m_LocalScale.y), Divide(Unrotated.z, m_LocalScale.z));
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = m_LocalRotation * Quaternion.Euler(eulers);
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				Rotate(eulers);
			}
			else
			{
				rotation = Quaternion.Euler(eulers) * rotation;
			}
		}
	}

	public class RectTransform : Transform
	{
		[SerializeField] private Vector2 m_SizeDelta = new Vector2(100, 100);

		public Vector2 sizeDelta
		{
			get { return m_SizeDelta; }
			set { m_SizeDelta = value; }
		}

		public Rect rect
		{
			// The rect is always centred on the origin, as if the pivot were (0.5, 0.5); Unity
			// works it out from the pivot and anchors.
			get { return new Rect(-m_SizeDelta.x / 2, -m_SizeDelta.y / 2, m_SizeDelta.x, m_SizeDelta.y); }
		}
	}
}
