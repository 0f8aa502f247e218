/*
 * Keeps a gameplay camera trailing the player along z while easing x toward the player, and
 * switches a list of screen effect components. LateUpdate moves the camera only when the game
 * state lies from playing through dead and the game is not paused. While the player lives, forward
 * speed rises as the player pulls ahead, and a player left too far behind is killed; after death,
 * an animation curve scaled by the gap recorded in OnPlayerDeath places the camera. Start needs
 * the player controller instance to exist, because it records the player's offset from the camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class cGameCamera : MonoBehaviour 
{
	public float m_MidDistance;
	public float m_DeadDistance;
	public float m_LeftDistance;
	public float m_RightDistance;
	public float m_LeftRightLerp;
	public float m_IdleSpeed;
	public AnimationCurve m_DeathAnim;

	[HideInInspector]
	public bool m_KillPlayer = true;

	private cPlayerController m_Player;
	private Vector3 m_StartPosition;
	private Vector3 m_PlayerStartOffset;

	public List<MonoBehaviour> m_Effects;
	/// <summary>
	/// One requested flag per entry of m_Effects, added in Awake, so indexes in StartEffect and
	/// Update match the list.
	/// </summary>
	private List<bool> m_EffectsEnabled = new List<bool>();

	private float m_fDeathAnimTime;
	private float m_fTimer;
	private float m_fDeathOffset;

	private static cGameCamera ms_Instance = null;

	public static cGameCamera GetInstance()
	{
		return ms_Instance;
	}

	void Awake()
	{
		ms_Instance = this;

		for (int i = 0; i < m_Effects.Count; i++)
		{
			m_EffectsEnabled.Add(false);
		}
	}

	void OnDestroy()
	{
		ms_Instance = null;
	}

	void Start () 
	{
		m_Player = cPlayerController.GetInstance();

		m_StartPosition = transform.position;
		m_PlayerStartOffset = m_Player.transform.position - m_StartPosition;

		// The death animation lasts until its last key's time, so the curve needs at least one
		// key.
		m_fDeathAnimTime = m_DeathAnim.keys[(m_DeathAnim.length -1)].time;
	}

	void OnEnable()
	{
		ResetEffects();
	}

	public void Reset()
	{
		transform.position = m_StartPosition;

		m_fDeathOffset = 0.0f;
	}

	void Update()
	{
		cUserInterface UserInterface = cUserInterface.GetInstance();

		if (UserInterface)
		{
			bool bEnable = UserInterface.ShowScreenEffects();
			for (int i = 0; i < m_Effects.Count; i++)
			{
				// An effect shows only if it was requested and the user interface allows screen
				// effects; with no user interface the enabled states are left as they are.
				m_Effects[i].enabled = (m_EffectsEnabled[i] && bEnable);
			}
		}
	}

	// Need to do this so the camera is always in the correct place even if a player is hit
	void LateUpdate () 
	{
		if ((cGame.GetInstance().GetState() >= eGameState.STATE_PLAYING) &&
			(cGame.GetInstance().GetState() <= eGameState.STATE_DEAD))
		{
			if (!cGame.IsPaused())
			{
				Vector3 OffsetDelta = (m_Player.transform.position - transform.position);

				// x eases toward the player's x less the starting offset, then is clamped to the
				// left and right limits shifted by that same offset.
				float fX = Mathf.Clamp(Mathf.Lerp(transform.position.x, (m_Player.transform.position.x - m_PlayerStartOffset.x), (Time.deltaTime * m_LeftRightLerp)), 
					(m_LeftDistance - m_PlayerStartOffset.x), (m_RightDistance - m_PlayerStartOffset.x));
				float fZ = transform.position.z;
				
				if (m_Player.IsAlive())
				{
					float fSpeed = m_IdleSpeed;
					bool bReset = false;

					if (OffsetDelta.z > m_PlayerStartOffset.z)
					{
						// Lerp to midpoint with faster movement as player is up against the right side of the screen	
						float fDeltaPercent = (OffsetDelta.z - m_PlayerStartOffset.z) / m_MidDistance;
						// Speed rises linearly from m_IdleSpeed toward the player's move speed as
						// the lead grows; e.g. idle 2, move 10, half of m_MidDistance ahead gives
						// 2 + 8 × 0.5 = 6. Beyond 101% the camera jumps instead.
						fSpeed = m_IdleSpeed + ((m_Player.GetMoveSpeed() - m_IdleSpeed)*fDeltaPercent);
						
						if (fDeltaPercent > 1.01f)
						{
							bReset = true;
						}
					}
					else if (OffsetDelta.z - m_PlayerStartOffset.z <= (-m_DeadDistance))
					{
						// Kill player if they are off screen	
						if (m_KillPlayer)
						{
							m_Player.Murder();
						}
						else
						{
							// With killing switched off, this cancels the step added below, so the
							// camera holds its z.
							fZ -= (fSpeed * Time.deltaTime);
						}
					}

					fZ += (fSpeed * Time.deltaTime);

					if (bReset)
					{
						// Places the camera so the player's lead beyond the starting offset is
						// exactly m_MidDistance.
						fZ = (m_Player.transform.position.z - m_PlayerStartOffset.z - m_MidDistance);
					}
				}
				else
				{
					// The timer stops at the animation's end, so the final curve value holds.
					m_fTimer = Mathf.Clamp(m_fTimer + Time.deltaTime,0.0f,m_fDeathAnimTime);
					float fZOffset = m_DeathAnim.Evaluate(m_fTimer);
					fZ = (m_Player.transform.position.z - m_PlayerStartOffset.z);
					// m_fDeathOffset is the lead at death: a curve value of 1 keeps that gap, and
					// 0 returns the camera to its normal framing behind the player.
					fZ += (-m_fDeathOffset * fZOffset);
				}

				transform.position = new Vector3(fX, transform.position.y, fZ);
			}
		}
	}

	public void OnPositionReset(float fOffset)
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, (transform.position.z + fOffset));
	}

	public void OnPlayerDeath()
	{
		// Records how far the player was ahead of its usual framing, and restarts the death
		// animation timer that LateUpdate reads.
		m_fDeathOffset = m_Player.transform.position.z - transform.position.z - m_PlayerStartOffset.z;
		m_fTimer = 0.0f;
	}

	public void ResetEffects()
	{
		for (int i = 0; i < m_Effects.Count; i++)
		{
			m_EffectsEnabled[i] = false;
			m_Effects[i].enabled = false;
		}
	}

	public void StartEffect(int Effect)
	{
		// Out-of-range indexes, and any request in low-quality mode, are ignored.
		if ((Effect >= 0) && (Effect < m_Effects.Count) && !cGame.m_bLowQuality)
		{
			m_EffectsEnabled[Effect] = true;
			m_Effects[Effect].enabled = true;
		}
	}
}
