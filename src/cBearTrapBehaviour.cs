/*
 * Runs a bear trap through a repeating open, closing, closed and opening cycle while the game is
 * not paused. Awake takes the two motion durations from the last key of each curve. OnEnable draws
 * random open and closed waits and resets the arms. Update advances one state at a time. The arm
 * pose written during the moving states is what ShouldDie reads.
 */
using UnityEngine;

public class cBearTrapBehaviour : MonoBehaviour
{
    //States: Open, Closing, Closed, Opening
    private enum eState
    {
        STATE_OPEN,
        STATE_CLOSING,
        STATE_CLOSED,
        STATE_OPENING
    }

    //Arms to move
    public GameObject m_LeftArm;
    public GameObject m_RightArm;

    //Animation should be between 0 and 1, a time of 0 should be the traps no movement and a time of 1 should be the traps max
    public AnimationCurve m_CloseAnimation;
    public AnimationCurve m_OpenAnimation;

    //Timings for each state
    public float m_MinOpenTime;
    public float m_MaxOpenTime;
    public float m_MinCloseTime;
    public float m_MaxCloseTime;

    //How close to left - the arms start in the Up position so we need to check for a -ve number
    public float m_DeathAngle;

    private eState m_State = eState.STATE_OPEN;
    private float m_fTimer = 0.0f;

    private float m_fOpenTime;
    private float m_fClosingTime;
    private float m_fClosedTime;
    private float m_fOpeningTime;

    private AudioSource m_AudioSource;

	void Awake()
    {
        // Each curve needs at least one key, because its last key's time is the length of that
        // motion.
        m_fClosingTime = m_CloseAnimation.keys[m_CloseAnimation.length - 1].time;
        m_fOpeningTime = m_OpenAnimation.keys[m_OpenAnimation.length - 1].time;
        m_AudioSource = GetComponent<AudioSource>();

        cObjectManager.SetObjectsLayer(gameObject, "Physics");
    }

    /// <summary>
    /// The waits are redrawn on each enable, and the same pair then holds for every cycle until the
    /// next enable.
    /// </summary>
    void OnEnable()
    {
        //Get timings
        m_fOpenTime = Random.Range(m_MinOpenTime, m_MaxOpenTime);
        m_fClosedTime = Random.Range(m_MinCloseTime, m_MaxCloseTime);

        m_State = eState.STATE_OPEN;
        m_fTimer = 0.0f;

        // 32/512 is the arms' fixed height, kept in every pose. Zero rotation is the unmoved pose.
        m_LeftArm.transform.localPosition = new Vector3(0.0f, (32f / 512f), 0.0f);
        m_RightArm.transform.localPosition = new Vector3(0.0f, (32f / 512f), 0.0f);
        m_LeftArm.transform.localEulerAngles = Vector3.zero;
        m_RightArm.transform.localEulerAngles = Vector3.zero;
    }

    void Update()
    {
        if(!cGame.IsPaused())
        {
            switch (m_State)
            {
                case eState.STATE_OPEN:
                    // Clamping pins the timer to exactly the limit, which lets the exact equality
                    // test fire. Every state uses this pattern.
                    m_fTimer = Mathf.Clamp(m_fTimer + Time.deltaTime, 0.0f, m_fOpenTime);
                    if (m_fTimer == m_fOpenTime)
                    {
                        m_fTimer = 0.0f;
                        m_State = eState.STATE_CLOSING;
                    }
                    break;
                case eState.STATE_CLOSING:
                    m_fTimer = Mathf.Clamp(m_fTimer + Time.deltaTime, 0.0f, m_fClosingTime);
                    // The sound starts once 70% of the closing motion has passed. The isPlaying
                    // check keeps it from restarting on later frames.
                    if (m_AudioSource && m_fTimer > (m_fClosingTime * 0.7f) && !m_AudioSource.isPlaying)
                    {
                        m_AudioSource.Play();
                    }

                    //Move arms to animation
                    float fCurve = m_CloseAnimation.Evaluate(m_fTimer);
                    // The arms slide out by up to 3/32 and turn by up to 90 degrees, mirrored left
                    // and right. At curve value 1 the right arm sits at x 0.09375 with z rotation
                    // 90.
                    float x = (3f / 32f) * fCurve;
                    float q = 90.0f * fCurve;
                    m_LeftArm.transform.localPosition = new Vector3((-x), (32f / 512f), 0.0f);
                    m_RightArm.transform.localPosition = new Vector3((x), (32f / 512f), 0.0f);
                    m_LeftArm.transform.localEulerAngles = new Vector3(0.0f, 0.0f, (-q));
                    m_RightArm.transform.localEulerAngles = new Vector3(0.0f, 0.0f, q);

                    if (m_fTimer == m_fClosingTime)
                    {
                        m_fTimer = 0.0f;
                        m_State = eState.STATE_CLOSED;
                    }
                    break;
                // Neither this state nor the open state moves the arms, so they keep the last pose
                // of the preceding motion.
                case eState.STATE_CLOSED:
                    m_fTimer = Mathf.Clamp(m_fTimer + Time.deltaTime, 0.0f, m_fClosedTime);
                    if (m_fTimer == m_fClosedTime)
                    {
                        m_fTimer = 0.0f;
                        m_State = eState.STATE_OPENING;
                    }
                    break;
                case eState.STATE_OPENING:
                    m_fTimer = Mathf.Clamp(m_fTimer + Time.deltaTime, 0.0f, m_fOpeningTime);

                    //Move arms to animation
                    float fCurve2 = m_OpenAnimation.Evaluate(m_fTimer);
                    float x2 = (3f / 32f) * fCurve2;
                    float q2 = 90.0f * fCurve2;
                    m_LeftArm.transform.localPosition = new Vector3((-x2), (32f / 512f), 0.0f);
                    m_RightArm.transform.localPosition = new Vector3((x2), (32f / 512f), 0.0f);
                    m_LeftArm.transform.localEulerAngles = new Vector3(0.0f, 0.0f, (-q2));
                    m_RightArm.transform.localEulerAngles = new Vector3(0.0f, 0.0f, q2);

                    if (m_fTimer == m_fOpeningTime)
                    {
                        m_fTimer = 0.0f;
                        m_State = eState.STATE_OPEN;
                    }
                    break;
            }
        }
    }

    //Determine whether player has died
    public bool ShouldDie()
    {
        // Reads the right arm's z rotation, which equals 90 times the curve value while moving.
        // With m_DeathAngle 60, this becomes true once the curve passes about 0.67.
        return (m_RightArm.transform.localEulerAngles.z >= m_DeathAngle);
    }
}
