/*
 * Runs a spike trap through a repeating cycle of down, priming, primed, springing, up and
 * retracting, moving the spikes object on y with animation curves. It plays the telegraph sound
 * when priming ends and the activate sound when springing ends. Animated states last as long as
 * their curve's last key, and the others use the inspector times. OnEnable restarts the cycle
 * after a random delay of up to m_DelayMax. ShouldDie is true from springing through retracting.
 */
using UnityEngine;

public class cSpikesBehaviour : MonoBehaviour 
{
	public GameObject m_Spikes;
	public AnimationCurve m_Priming;
	public AnimationCurve m_Springing;
	public AnimationCurve m_Retracting;
	public float m_DownTime			= 1.0f;
	public float m_PrimedTime		= 0.5f;
	public float m_UpTime			= 0.5f;
	public float m_DelayMax			= 0.5f;

	/// <summary>
	/// Priming scales its curve value by the primed height, springing maps its curve value between
	/// the two heights, and retracting scales by the sprung height.
	/// </summary>
	private float m_fPrimedPosition	= 0.1875f;
	private float m_fSprungPosition	= 0.8125f;

	private enum eState
	{
		STATE_DOWN = 0,
		STATE_PRIMING,
		STATE_PRIMED,
		STATE_SPRINGING,
		STATE_UP,
		STATE_RETRACTING
	};

	private eState m_State;

	private float m_fPrimingTime;
	private float m_fSpringingTime;
	private float m_fRetractingTime;

	private float m_fTimer;

	private AudioSource m_AudioSourcePrimed;
	private AudioSource m_AudioSourceSpring;

	void Awake()
	{
		// Each curve's length is its last key's time, so each needs at least one key.
		m_fPrimingTime = m_Priming.keys[m_Priming.length - 1].time;
		m_fSpringingTime = m_Springing.keys[m_Springing.length - 1].time;
		m_fRetractingTime = m_Retracting.keys[m_Retracting.length - 1].time;

		m_fTimer -= Random.Range(0.0f, m_DelayMax);

		AudioSource[] sources = GetComponents<AudioSource>();
		
		for (int i = 0; i < sources.Length; i++)
		{
			// Sources are assigned by clip name, so each needs a clip; a role with no matching
			// source stays silent.
			if (sources[i].clip.name.Contains("Activate"))
			{
				m_AudioSourceSpring = sources[i];
			}
			else if (sources[i].clip.name.Contains("Telegraph"))
			{
				m_AudioSourcePrimed = sources[i];
			}
		}

		cObjectManager.SetObjectsLayer(gameObject, "Physics");
	}

	void Update()
	{
		if (!cGame.IsPaused())
		{
			m_fTimer += Time.deltaTime;
			
			switch (m_State)
			{
			case eState.STATE_DOWN:
				if (m_fTimer >= m_DownTime)
				{
					m_fTimer = 0.0f;
					m_State = eState.STATE_PRIMING;
				}
				break;

			case eState.STATE_PRIMING:
				{
					// Clamping lands the timer exactly on the curve's end, so the equality test
					// below holds; any overshoot past the end is dropped.
					m_fTimer = Mathf.Clamp(m_fTimer, 0.0f, m_fPrimingTime);
					float fPosition = m_Priming.Evaluate(m_fTimer);
					m_Spikes.transform.localPosition = new Vector3(0.0f, fPosition * m_fPrimedPosition, 0.0f);

					if (m_fTimer == m_fPrimingTime)
					{
						m_fTimer = 0.0f;
						m_State = eState.STATE_PRIMED;

						if (m_AudioSourcePrimed)
						{
							m_AudioSourcePrimed.Play();
						}
					}
				}
				break;

			case eState.STATE_PRIMED:
				if (m_fTimer >= m_PrimedTime)
				{
					m_fTimer = 0.0f;
					m_State = eState.STATE_SPRINGING;
				}
				break;

			case eState.STATE_SPRINGING:
				{
					m_fTimer = Mathf.Clamp(m_fTimer, 0.0f, m_fSpringingTime);
					float fPosition = m_Springing.Evaluate(m_fTimer);

					// e.g. a curve value of 0.5 gives 0.1875 + 0.625 × 0.5 = 0.5.
					fPosition = m_fPrimedPosition + ((m_fSprungPosition - m_fPrimedPosition) * fPosition);

					m_Spikes.transform.localPosition = new Vector3(0.0f, fPosition, 0.0f);

					if (m_fTimer == m_fSpringingTime)
					{
						m_fTimer = 0.0f;
						m_State = eState.STATE_UP;

						if (m_AudioSourceSpring)
						{
							m_AudioSourceSpring.Play();
						}
					
					}
				}
				break;

			case eState.STATE_UP:
				if (m_fTimer >= m_UpTime)
				{
					m_fTimer = 0.0f;
					m_State = eState.STATE_RETRACTING;
				}

				break;

			case eState.STATE_RETRACTING:
				{
					m_fTimer = Mathf.Clamp(m_fTimer, 0.0f, m_fRetractingTime);
					float fPosition = m_Retracting.Evaluate(m_fTimer);
					m_Spikes.transform.localPosition = new Vector3(0.0f, fPosition * m_fSprungPosition, 0.0f);

					if (m_fTimer == m_fRetractingTime)
					{
						m_fTimer = 0.0f;
						m_State = eState.STATE_DOWN;
					}
				}
				break;
			}
		}
	}

	void OnEnable()
	{
		m_State = eState.STATE_DOWN;
		// A negative start lengthens the first down period; e.g. a delay of 0.3 with m_DownTime 1
		// starts priming 1.3 seconds after enable.
		m_fTimer = -Random.Range(0.0f, m_DelayMax);

		m_Spikes.transform.localPosition = Vector3.zero;
	}

	public bool ShouldDie()
	{
		// Relies on the enum order: springing, up and retracting come last.
		return (m_State >= eState.STATE_SPRINGING);
	}
}
