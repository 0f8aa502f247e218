// Stand-in for the game engine's animation components. No animator controllers exist here, so the
// Animator is a plain model: from each activation its state is tagged "Started" and its
// normalizedTime grows by one a second; once a trigger is set the state is tagged "Finished".
// The legacy Animation plays its clip for the clip's length.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string m_Tag;
		internal float m_NormalizedTime;

		public bool IsTag(string tag)
		{
			return m_Tag == tag;
		}

		public float normalizedTime
		{
			get { return m_NormalizedTime; }
		}
	}

	public class Animator : Behaviour
	{
		private readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
		private string m_StateTag = "Started";
		private float m_StateTime;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo Info = new AnimatorStateInfo();
			Info.m_Tag = m_StateTag;
			Info.m_NormalizedTime = m_StateTime;
			return Info;
		}

		public void SetBool(string name, bool value)
		{
			m_Parameters[name] = value;
		}

		public bool GetBool(string name)
		{
			object Value;
			return m_Parameters.TryGetValue(name, out Value) && (bool)Value;
		}

		public void SetTrigger(string name)
		{
			m_Parameters[name] = true;
			m_StateTag = "Finished";
			m_StateTime = 0;
		}

		internal override void EngineEnable()
		{
			m_StateTag = "Started";
			m_StateTime = 0;
		}

		internal override void EngineTick(float DeltaTime)
		{
			m_StateTime += DeltaTime;
		}
	}

	public class AnimationClip : Object
	{
		public float length = 1.0f;

		public void SampleAnimation(GameObject go, float time)
		{
			// Nothing is drawn, so sampling a pose changes nothing.
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		[SerializeField] private AnimationClip m_Clip;
		public bool playAutomatically = true;
		private float m_TimeLeft;

		public AnimationClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public bool isPlaying
		{
			get { return m_TimeLeft > 0; }
		}

		public bool Play()
		{
			if (m_Clip == null)
			{
				return false;
			}
			m_TimeLeft = m_Clip.length;
			return true;
		}

		public void Stop()
		{
			m_TimeLeft = 0;
		}

		public IEnumerator GetEnumerator()
		{
			return new List<AnimationClip> { m_Clip }.GetEnumerator();
		}

		internal override void EngineEnable()
		{
			if (playAutomatically)
			{
				Play();
			}
		}

		internal override void EngineDisable()
		{
			Stop();
		}

		internal override void EngineTick(float DeltaTime)
		{
			m_TimeLeft -= DeltaTime;
		}
	}
}
