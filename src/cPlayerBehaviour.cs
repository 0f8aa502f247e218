/*
 * Drives a value from an animation curve over time and supplies transform values that derived
 * behaviours override. Start runs the timer forward to the curve's end, and Update evaluates the
 * curve each frame into m_fValue. With bStopAtEnd, reaching the end stops and finishes the
 * behaviour; otherwise it holds at the end until Stop, then runs back to zero and finishes there.
 * While m_bDone is set, Update does nothing.
 */
using UnityEngine;

public class cPlayerBehaviour
{
    protected AnimationCurve m_Animation;
    protected float m_fAnimationTime;
    protected float m_fTimer;
    protected float m_fValue;
    protected bool m_bActive;
    protected bool m_bStopAtEnd;
    protected Vector3 m_Amount = Vector3.zero;
    /// <summary>
    /// Starts finished, so Update does nothing until Start is called.
    /// </summary>
    protected bool m_bDone = true;

    public cPlayerBehaviour(AnimationCurve Animation, bool bStopAtEnd = true)
    {
        m_Animation = Animation;
        m_bStopAtEnd = bStopAtEnd;

        // The curve needs at least one key; the time of its last key is the play length.
        m_fAnimationTime = m_Animation.keys[m_Animation.length - 1].time;
    }

    public virtual void Update()
    {
        if (!m_bDone)
        {
            bool bStop = false;
            if (m_bActive)
            {
                // add to current timer
                m_fTimer = Mathf.Clamp(m_fTimer + Time.deltaTime, 0, m_fAnimationTime);
                // e.g. a 0.5 second curve with 0.2 second frames reads 0.2, then 0.4, then clamps
                // to 0.5 and stops.
                if (m_fTimer == m_fAnimationTime && m_bStopAtEnd)
                {
                    bStop = true;
                }
            }
            else
            {
                // subtract from current timer
                m_fTimer = Mathf.Clamp(m_fTimer - Time.deltaTime, 0, m_fAnimationTime);
                if (m_fTimer == 0)
                {
                    m_bDone = true;
                }
            }

            m_fValue = m_Animation.Evaluate(m_fTimer);

            // need to call stop at the end after we override to turn off this behaviour (due to teh jump behaviour stop will get called multiple times because of the behaviour decorator changes m_Done to false)
            if (bStop)
            {
                Stop();
            }
        }
    }

    public virtual void Start()
    {
        m_Amount = Vector3.zero;
        m_bActive = true;
        m_bDone = false;
        m_fTimer = 0;
    }

    public virtual void Start(Vector3 Amount)
    {
        m_Amount = Amount;
        m_bActive = true;
        m_bDone = false;
        m_fTimer = 0;
    }

    public virtual void Stop()
    {
        m_bActive = false;

        if (m_bStopAtEnd)
        {
            m_bDone = true;
        }
    }

    public virtual void Reset()
    {
        m_Amount = Vector3.zero;
        m_fTimer = 0;
        m_fValue = 0;
        m_bActive = false;
        m_bDone = true;
    }

    /// <summary>
    /// Pausing reuses the done flag, so Update freezes without touching the timer; Pause(false)
    /// lets it run again.
    /// </summary>
    public virtual void Pause(bool bPause)
    {
        m_bDone = bPause;
    }

    /// <summary>
    /// The defaults describe no change: zero offset and rotation, and unit scale.
    /// </summary>
    public virtual float GetPositionX() { return 0; }
    public virtual float GetPositionY() { return 0; }
    public virtual float GetPositionZ() { return 0; }

    public virtual float GetScaleX() { return 1; }
    public virtual float GetScaleY() { return 1; }
    public virtual float GetScaleZ() { return 1; }

    public virtual float GetRotationX() { return 0; }
    public virtual float GetRotationY() { return 0; }
    public virtual float GetRotationZ() { return 0; }

    public void SetAmount(Vector3 Amount)
    {
        m_Amount = Amount;
    }

    public bool IsDone() 
    { 
        return m_bDone; 
    }

    public float GetAnimationTime()
    {
        return m_fAnimationTime;
    }
}
