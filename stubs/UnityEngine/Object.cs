// Stand-in for the game engine's UnityEngine.Object: the base of every engine object. A destroyed
// object compares equal to null and converts to false, as in the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string m_Name = "";
		internal bool m_bDestroyed;

		public virtual string name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		public override string ToString()
		{
			// Unity puts the full type name in the brackets, such as UnityEngine.GameObject; this
			// stub uses the short name.
			return name + " (" + GetType().Name + ")";
		}

		public override bool Equals(object other)
		{
			// A destroyed object compared with a non-null value that is not an Object gives true
			// here, because the as-cast yields null; Unity returns false for any non-Object
			// argument.
			return this == (other as Object);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.m_bDestroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static bool operator ==(Object x, Object y)
		{
			bool bXNull = IsNull(x);
			bool bYNull = IsNull(y);
			if (bXNull || bYNull)
			{
				return bXNull && bYNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static void Destroy(Object obj)
		{
			Engine.DestroyLater(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// One scene only: nothing is unloaded.
		}

		/// <summary>
		/// The active, enabled components of a type in the scene, in creation order.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> Found = new List<T>();
			foreach (GameObject Go in Engine.AllGameObjects())
			{
				if (!Go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component C in Go.m_Components)
				{
					if (C is T && !(C is Behaviour && !((Behaviour)C).enabled))
					{
						Found.Add((T)(Object)C);
					}
				}
			}
			return Found.ToArray();
		}

		/// <summary>
		/// Copies a game object with its whole hierarchy, or a component's game object returning the
		/// copied component. Serialized fields are copied, and references into the copied hierarchy
		/// point at the copies.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			if (original == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}

			GameObject SourceRoot = original is GameObject ? (GameObject)(Object)original : ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> Map = new Dictionary<Object, Object>();
			GameObject CopyRoot = CloneHierarchy(SourceRoot, null, Map);
			CopyRoot.name = SourceRoot.name + "(Clone)";
			CopyRoot.transform.localPosition = SourceRoot.transform.position;
			CopyRoot.transform.localRotation = SourceRoot.transform.rotation;
			CopyRoot.transform.localScale = SourceRoot.transform.localScale;

			foreach (KeyValuePair<Object, Object> Pair in Map)
			{
				if (Pair.Key is Component && !(Pair.Key is Transform))
				{
					Serializer.CopyFields(Pair.Key, Pair.Value, Map);
				}
			}

			Engine.RegisterHierarchy(CopyRoot);
			Engine.OnHierarchyActivityChanged(CopyRoot, false);
			return (T)Map[original];
		}

		private static GameObject CloneHierarchy(GameObject Source, Transform Parent, Dictionary<Object, Object> Map)
		{
			GameObject Copy = new GameObject(Source.name, Source.transform is RectTransform);
			Copy.m_ActiveSelf = Source.m_ActiveSelf;
			Copy.layer = Source.layer;
			Copy.tag = Source.tag;
			Map[Source] = Copy;
			Map[Source.transform] = Copy.transform;
			Copy.transform.CopyLocalFrom(Source.transform);
			if (Parent != null)
			{
				Copy.transform.AttachTo(Parent);
			}

			foreach (Component C in Source.m_Components)
			{
				if (C is Transform)
				{
					continue;
				}
				Component NewComponent = Copy.CreateComponent(C.GetType());
				Map[C] = NewComponent;
			}

			for (int i = 0; i < Source.transform.childCount; ++i)
			{
				CloneHierarchy(Source.transform.GetChild(i).gameObject, Copy.transform, Map);
			}
			return Copy;
		}
	}

	/// <summary>
	/// The engine's serialization rules, used by Instantiate: public or [SerializeField] instance
	/// fields of serializable types are copied; everything else keeps its initialiser's value.
	/// </summary>
	internal static class Serializer
	{
		private static readonly Dictionary<Type, List<FieldInfo>> ms_Fields = new Dictionary<Type, List<FieldInfo>>();

		public static List<FieldInfo> GetSerializedFields(Type T)
		{
			List<FieldInfo> Fields;
			if (ms_Fields.TryGetValue(T, out Fields))
			{
				return Fields;
			}

			Fields = new List<FieldInfo>();
			for (Type Current = T; Current != null && Current != typeof(Object); Current = Current.BaseType)
			{
				foreach (FieldInfo F in Current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (F.IsInitOnly || F.IsLiteral || (F.Attributes & FieldAttributes.NotSerialized) != 0)
					{
						continue;
					}
					if (!F.IsPublic && F.GetCustomAttribute<SerializeField>() == null)
					{
						continue;
					}
					if (IsSerializable(F.FieldType))
					{
						Fields.Add(F);
					}
				}
			}
			ms_Fields[T] = Fields;
			return Fields;
		}

		public static bool IsSerializable(Type T)
		{
			if (T.IsPrimitive || T.IsEnum || T == typeof(string) || typeof(Object).IsAssignableFrom(T))
			{
				return true;
			}
			if (T.IsArray)
			{
				return T.GetArrayRank() == 1 && !T.GetElementType().IsArray && IsSerializable(T.GetElementType());
			}
			if (T.IsGenericType && T.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializable(T.GetGenericArguments()[0]);
			}
			if (typeof(Delegate).IsAssignableFrom(T) || T.IsAbstract || T.IsGenericType || T.IsInterface)
			{
				return false;
			}
			if (T.Namespace != null && T.Namespace.StartsWith("System"))
			{
				return false;
			}
			return (T.Attributes & TypeAttributes.Serializable) != 0;
		}

		public static void CopyFields(object Source, object Target, Dictionary<Object, Object> Map)
		{
			foreach (FieldInfo F in GetSerializedFields(Source.GetType()))
			{
				F.SetValue(Target, CopyValue(F.GetValue(Source), Map));
			}
		}

		private static object CopyValue(object Value, Dictionary<Object, Object> Map)
		{
			if (Value == null)
			{
				return null;
			}
			Type T = Value.GetType();
			if (Value is Object)
			{
				Object Copy;
				return Map.TryGetValue((Object)Value, out Copy) ? Copy : Value;
			}
			if (T.IsPrimitive || T.IsEnum || Value is string)
			{
				return Value;
			}
			if (T.IsArray)
			{
				Array Source = (Array)Value;
				Array Copy = Array.CreateInstance(T.GetElementType(), Source.Length);
				for (int i = 0; i < Source.Length; ++i)
				{
					Copy.SetValue(CopyValue(Source.GetValue(i), Map), i);
				}
				return Copy;
			}
			if (Value is IList && T.IsGenericType)
			{
				IList Copy = (IList)Activator.CreateInstance(T);
				foreach (object Element in (IList)Value)
				{
					Copy.Add(CopyValue(Element, Map));
				}
				return Copy;
			}

			object NewValue = T.IsValueType ? Value : Activator.CreateInstance(T, true);
			foreach (FieldInfo F in GetSerializedFields(T))
			{
				F.SetValue(NewValue, CopyValue(F.GetValue(Value), Map));
			}
			return NewValue;
		}
	}
}
