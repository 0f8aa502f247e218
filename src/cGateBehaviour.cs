/*
 * Opens and closes a pair of gate halves on a timed loop while the game is not paused. Awake
 * places the halves at x -0.99 and 0.99 and keeps those as the open positions. Each moving state
 * blends a half between that position and half of it using a curve. Update adds frame time before
 * checking the state, and each transition zeroes the timer, so any overshoot is dropped.
 */
using UnityEngine;

public class cGateBehaviour : MonoBehaviour
{
    public enum eState
    {
        STATE_OPEN,
        STATE_CLOSING,
        STATE_CLOSED,
        STATE_OPENING
    }

    //2 gate objects
    public GameObject m_LeftGate;
    public GameObject m_RightGate;

    //Animations
    //0 - 1, 0 is no movement, 1 is max movement
    public AnimationCurve m_OpenAnimation;
    public AnimationCurve m_CloseAnimation;

    //Time to pass in each state
    public float m_OpenTime;
    public float m_CloseTime;

    private float m_fTimer = 0.0f;

    private float m_fOpeningTime;
    private float m_fClosingTime;

    private eState m_State = eState.STATE_OPEN;

    private Vector3 m_LeftPosition;
    private Vector3 m_RightPosition;

    private AudioSource m_AudioSource;

	void Awake()
    {
        // Each motion's length is its curve's last key time, so each curve needs at least one key.
        m_fOpeningTime = m_OpenAnimation.keys[m_OpenAnimation.length - 1].time;
        m_fClosingTime = m_CloseAnimation.keys[m_CloseAnimation.length - 1].time;
        m_LeftGate.transform.localPosition = new Vector3(-0.99f, 0.0f, 0.0f);
        m_RightGate.transform.localPosition = new Vector3(0.99f, 0.0f, 0.0f);
        // These are stored after placement so that OnEnable, which runs after Awake, can restore
        // these open positions each time the gate is reused.
        m_LeftPosition = m_LeftGate.transform.localPosition;
        m_RightPosition = m_RightGate.transform.localPosition;
        m_AudioSource = GetComponent<AudioSource>();

        cObjectManager.SetObjectsLayer(gameObject, "Physics");
	}
	
	void Update()
    {
        if(!cGame.IsPaused())
        {
            m_fTimer += Time.deltaTime;

            switch (m_State)
            {
                case eState.STATE_OPEN:
                    // The sound starts the moment the open wait ends, together with the closing
                    // motion.
                    if (m_fTimer >= m_OpenTime)
                    {
                        m_State = eState.STATE_CLOSING;
                        m_fTimer = 0.0f;
                        if (m_AudioSource)
                        {
                            m_AudioSource.Play();
                        }
                    }
                    break;
                case eState.STATE_CLOSING:
                    //Gate should move position between its spawn and (-1, 1)
                    float fCurve = m_CloseAnimation.Evaluate(Mathf.Clamp(m_fTimer, 0.0f, m_fClosingTime));
                    // The position is x = half + half * (1 - curve). For the left half at -0.99,
                    // curve 0 keeps it at -0.99 and curve 1 moves it to -0.495.
                    Vector3 LeftPosition = new Vector3(m_LeftPosition.x / 2.0f + (m_LeftPosition.x / 2.0f) * (1.0f - fCurve), m_LeftPosition.y, m_LeftPosition.z);
                    Vector3 RightPosition = new Vector3(m_RightPosition.x / 2.0f + (m_RightPosition.x / 2.0f) * (1.0f - fCurve), m_RightPosition.y, m_RightPosition.z);
                    m_LeftGate.transform.localPosition = LeftPosition;
                    m_RightGate.transform.localPosition = RightPosition;

                    // The curve is evaluated with a clamped timer but this test uses the raw one,
                    // so the final frame poses the curve's end value even when the timer has run
                    // past it.
                    if (m_fTimer >= m_fClosingTime)
                    {
                        m_fTimer = 0.0f;
                        m_State = eState.STATE_CLOSED;
                    }
                    break;
                case eState.STATE_CLOSED:
                    if (m_fTimer >= m_CloseTime)
                    {
                        m_State = eState.STATE_OPENING;
                        m_fTimer = 0.0f;
                    }
                    break;
                case eState.STATE_OPENING:
                    
                    //Do the reverse of closing
                    float fOpenCurve = m_OpenAnimation.Evaluate(Mathf.Clamp(m_fTimer, 0.0f, m_fOpeningTime));
                    // This is the same blend with the curve not inverted: curve 0 starts at half
                    // the offset and curve 1 returns the half to its open position.
                    Vector3 OpeningLeftPosition = new Vector3(m_LeftPosition.x / 2.0f + (m_LeftPosition.x / 2.0f) * fOpenCurve, m_LeftPosition.y, m_LeftPosition.z);
                    Vector3 OpeningRightPosition = new Vector3(m_RightPosition.x / 2.0f + (m_RightPosition.x / 2.0f) * fOpenCurve, m_RightPosition.y, m_RightPosition.z);
                    m_LeftGate.transform.localPosition = OpeningLeftPosition;
                    m_RightGate.transform.localPosition = OpeningRightPosition;

                    if (m_fTimer >= m_fOpeningTime)
                    {
                        m_fTimer = 0.0f;
                        m_State = eState.STATE_OPEN;
                    }
                    break;
            }
        }
    }

    void OnEnable()
    {
        //Reset behaviour
        m_State = eState.STATE_OPEN;
        m_fTimer = 0.0f;
        m_LeftGate.transform.localPosition = m_LeftPosition;
        m_RightGate.transform.localPosition = m_RightPosition;
    }

    /// <summary>
    /// This is true only during the closed hold, not while the halves are moving.
    /// </summary>
    public bool IsClosed()
    {
        //This gate is closed
        return (m_State == eState.STATE_CLOSED);
    }
}
