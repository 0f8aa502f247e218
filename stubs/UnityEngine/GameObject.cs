// Stand-in for the game engine's GameObject: a named node with components, a transform, a layer,
// a tag and an active flag. Activation runs the engine messages (see Engine.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		// A prefab: kept out of the scene, so its scripts never run.
		internal bool m_bAsset;

		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string Name, bool bRect)
		{
			name = Name;
			m_Transform = bRect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			Engine.RegisterGameObject(this);
		}

		/// <summary>
		/// Host side: makes a prefab, an object that lives outside the scene. Its scripts never
		/// run; Instantiate gives live copies of it.
		/// </summary>
		public static GameObject CreatePrefab(string Name)
		{
			GameObject Prefab = new GameObject(Name);
			Prefab.m_bAsset = true;
			return Prefab;
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf || m_bDestroyed)
				{
					return false;
				}
				Transform Parent = m_Transform.parent;
				return Parent == null ? !m_bAsset : Parent.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			// A destroyed object ignores the call here, where Unity would throw
			// MissingReferenceException.
			if (m_bDestroyed || m_ActiveSelf == value)
			{
				return;
			}
			bool bWasActive = activeInHierarchy;
			m_ActiveSelf = value;
			Engine.OnHierarchyActivityChanged(this, bWasActive);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type ComponentType)
		{
			Component NewComponent = CreateComponent(ComponentType);
			Engine.OnComponentAdded(NewComponent);
			return NewComponent;
		}

		internal Component CreateComponent(Type ComponentType)
		{
			if (ComponentType == typeof(RectTransform))
			{
				if (!(m_Transform is RectTransform))
				{
					RectTransform Rect = new RectTransform();
					Rect.m_GameObject = this;
					Rect.TakeOver(m_Transform);
					m_Components[m_Components.IndexOf(m_Transform)] = Rect;
					m_Transform = Rect;
				}
				return m_Transform;
			}
			Component NewComponent = (Component)Activator.CreateInstance(ComponentType, true);
			NewComponent.m_GameObject = this;
			m_Components.Add(NewComponent);
			return NewComponent;
		}

		public T GetComponent<T>()
		{
			foreach (Component C in m_Components)
			{
				if (C is T && !C.m_bDestroyed)
				{
					return (T)(object)C;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> Found = new List<T>();
			foreach (Component C in m_Components)
			{
				if (C is T && !C.m_bDestroyed)
				{
					Found.Add((T)(object)C);
				}
			}
			return Found.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] Found = GetComponentsInChildren<T>(false);
			return Found.Length > 0 ? Found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> Found = new List<T>();
			CollectInChildren(this, includeInactive, Found);
			return Found.ToArray();
		}

		private static void CollectInChildren<T>(GameObject Go, bool bIncludeInactive, List<T> Found)
		{
			if (!bIncludeInactive && !Go.activeInHierarchy)
			{
				return;
			}
			Found.AddRange(Go.GetComponents<T>());
			for (int i = 0; i < Go.m_Transform.childCount; ++i)
			{
				CollectInChildren(Go.m_Transform.GetChild(i).gameObject, bIncludeInactive, Found);
			}
		}

		public T GetComponentInParent<T>()
		{
			// Inactive parents are searched too, unlike Unity's GetComponentInParent without
			// includeInactive, which skips inactive objects.
			for (Transform Current = m_Transform; Current != null; Current = Current.parent)
			{
				T Found = Current.gameObject.GetComponent<T>();
				if (Found != null)
				{
					return Found;
				}
			}
			return default(T);
		}
	}
}
