// Stand-in for the game engine's Component, Behaviour and MonoBehaviour, with coroutines.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_bAwoken;

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject.transform; }
		}

		public override string name
		{
			get { return m_GameObject.name; }
			set { m_GameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public T GetComponentInParent<T>()
		{
			return m_GameObject.GetComponentInParent<T>();
		}

		// Engine hooks for the built-in components; scripts get their messages instead.
		internal virtual void EngineAwake()
		{
		}

		internal virtual void EngineEnable()
		{
		}

		internal virtual void EngineDisable()
		{
		}

		internal virtual void EngineDestroy()
		{
		}

		internal virtual void EngineTick(float DeltaTime)
		{
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] private bool m_Enabled = true;
		// True between OnEnable and OnDisable.
		internal bool m_bEnabledState;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
				{
					return;
				}
				m_Enabled = value;
				Engine.OnBehaviourEnabledChanged(this);
			}
		}
	}

	/// <summary>
	/// This stub's MonoBehaviour offers only StartCoroutine with an IEnumerator; Unity's also has
	/// StopCoroutine, Invoke and a string overload of StartCoroutine.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool m_bStarted;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine Routine = new Coroutine(this, routine);
			Engine.StartCoroutine(Routine);
			return Routine;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal object m_Waiting;
		internal int m_YieldFrame;
		internal float m_WakeTime;
		internal bool m_bDone;

		internal Coroutine(MonoBehaviour Owner, IEnumerator Routine)
		{
			m_Owner = Owner;
			m_Routine = Routine;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
