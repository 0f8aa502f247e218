/*
 * Moves a blade along a looping path built from two curves, one for x and one for z, both sampled
 * at one timer. OnEnable starts the timer negative by the initial delay and parks the blade at its
 * start point. Update advances the timer while unpaused, wraps it, mirrors x for left-facing
 * blades and plays a sound once per loop.
 */
using UnityEngine;

public class cBladeBehaviour : MonoBehaviour
{
    public enum eFacingDirection
    {
        DIRECITON_RIGHT,
        DIRECTION_LEFT
    }

    public GameObject m_Blade;

    //The direction the blade is moving / facing
    public eFacingDirection m_FacingDirection;

    //Determines the positioning of the blade
    public AnimationCurve m_MovementX;
    public AnimationCurve m_MovementZ;

    public float m_InitialDelay;

    private float m_fTimer = 0.0f;
    private float m_fAnimationTime;

    private AudioSource m_AudioSource;

    private bool m_bPlaySound = true;

	void Awake()
    {
        // Only the x curve's last key sets the loop length, so the z curve is sampled over that
        // same span.
        m_fAnimationTime = m_MovementX.keys[m_MovementX.length - 1].time;
        m_AudioSource = GetComponent<AudioSource>();

        cObjectManager.SetObjectsLayer(gameObject, "Physics");
    }

    private void OnEnable()
    {
        //Negate delay time
        m_fTimer = -m_InitialDelay;
        //Reset position
        if(m_FacingDirection == eFacingDirection.DIRECTION_LEFT)
        {
            m_Blade.transform.localPosition = new Vector3(1.0f, 0.0f, 1.0f);
        }
        else
        {
            m_Blade.transform.localPosition = new Vector3(-1.0f, 0.0f, 1.0f);
        }
    }

    void Update()
    {
        if(!cGame.IsPaused())
        {
            m_fTimer += Time.deltaTime;

            // The wrap subtracts rather than resets, keeping the overshoot. With a 2 s loop, a
            // timer of 2.05 continues at 0.05.
            if (m_fTimer > m_fAnimationTime)
            {
                //Subtract from timer
                m_fTimer -= m_fAnimationTime;
            }


            //Set position
            float x = m_MovementX.Evaluate(m_fTimer);
            float z = m_MovementZ.Evaluate(m_fTimer);

            // The sound fires as the timer passes 0.2. It is rearmed only after a wrap drops the
            // timer below 0.2, giving one play per loop.
            if (m_fTimer > 0.2f && m_bPlaySound)
            {
                if (m_AudioSource)
                {
                    m_AudioSource.Play();
                }
                m_bPlaySound = false;
            }
            else if (m_fTimer < 0.2f && !m_bPlaySound)
            {
                m_bPlaySound = true;
            }

            if (m_FacingDirection == eFacingDirection.DIRECTION_LEFT)
            {
                x = -x;
            }

            m_Blade.transform.localPosition = new Vector3(x, 0.0f, z);
        }
    }
}
