// Stand-in for the game engine's audio. Nothing is heard: a source plays its clip for the clip's
// length (for ever when looping) and holds its volume and flags.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1.0f;
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] private AudioClip m_Clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1.0f;
		private bool m_bPlaying;
		private float m_TimeLeft;

		public AudioClip clip
		{
			get { return m_Clip; }
			set { m_Clip = value; }
		}

		public bool isPlaying
		{
			get { return m_bPlaying; }
		}

		public void Play()
		{
			m_bPlaying = m_Clip != null;
			m_TimeLeft = m_bPlaying ? m_Clip.length : 0;
		}

		public void Stop()
		{
			m_bPlaying = false;
		}

		public void Pause()
		{
			m_bPlaying = false;
		}

		internal override void EngineEnable()
		{
			if (playOnAwake)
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
			if (m_bPlaying && !loop)
			{
				m_TimeLeft -= DeltaTime;
				m_bPlaying = m_TimeLeft > 0;
			}
		}
	}
}
