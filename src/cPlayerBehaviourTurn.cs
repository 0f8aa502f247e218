/*
 * Turns the player about Y between four directions, each a multiple of 90 degrees. Turns are
 * measured from the settled direction, which is committed only by Stop, so a new turn started
 * mid-turn still ends exactly on a direction angle.
 */
using UnityEngine;

public class cPlayerBehaviourTurn : cPlayerBehaviour
{
    public cPlayerBehaviourTurn(AnimationCurve Animation) : base(Animation, true)
    {
        m_NextDirection = m_Direction;
        m_fRotation = GetRotationForDirection(m_Direction);
        m_fStartRotation = m_fRotation;
        m_fEndRotation = m_fRotation;
    }

    public override void Update()
    {
        // Do not update if we are paused
        if (!cGame.IsPaused())
        {
            base.Update();
            // While paused the rotation holds its last value.
            m_fRotation = GetCurrentRotation();
        }
    }

    public void Start(eDirection Direction)
    {
        // This could be called multiple times
        if (m_NextDirection != Direction)
        {
            // Add any leftover from last rotation
            float fExtraRotation = 0.0f;
            if (IsDone() == false)
            {
                // Goes back from the current, partial rotation to the settled direction that the
                // turns are measured from, so the new turn ends on a direction angle.
                fExtraRotation = m_fEndRotation - GetNextRotationForDirection(m_NextDirection) - m_fRotation;
            }

            // Take into account the extra angle
            float fNextRotation = GetNextRotationForDirection(Direction) + fExtraRotation;
            m_fEndRotation = m_fRotation + fNextRotation;
            m_fStartRotation = m_fRotation;

            Start();

            m_NextDirection = Direction;
        }
    }

    public override void Stop()
    {
        base.Stop();
        // C# keeps the sign of the left operand, so a negative rotation stays in the range above
        // -360.
        m_fRotation %= 360.0f;
        m_Direction = m_NextDirection;
    }

    public override void Reset()
    {
        base.Reset();
        m_Direction = eDirection.DIRECTION_BACKWARDS;
        m_NextDirection = eDirection.DIRECTION_BACKWARDS;
        m_fRotation = GetRotationForDirection(m_Direction);
        m_fStartRotation = m_fRotation;
        m_fEndRotation = m_fRotation;
    }

    public override float GetRotationY()
    {
        return m_fRotation;
    }

    public static float GetRotationForDirection(eDirection Direction)
    {
        return (int)Direction * 90.0f;
    }

    /// <summary>
    /// A difference of 3 steps becomes one step the other way, so every turn takes the short way
    /// round: from direction 0 to 3 gives -90, from 3 to 0 gives +90, and a difference of 2 gives
    /// 180.
    /// </summary>
    public float GetNextRotationForDirection(eDirection Direction)
    {
        if (Direction != m_Direction)
        {
            int Dir = (int)Direction;
            int Current = (int)m_Direction;
            int Diff = Dir - Current;
            if (Mathf.Abs(Diff) == 3)
            {
                Diff /= -3;
            }
            return Diff * 90.0f;
        }
        return 0;
    }

    float GetCurrentRotation()
    {
        // Interpolates between start and end by the animated value without clamping, so a curve
        // that overshoots 1 also overshoots the end angle.
        return m_fStartRotation + ((m_fEndRotation - m_fStartRotation) * m_fValue);
    }

    eDirection m_Direction = eDirection.DIRECTION_BACKWARDS;
    eDirection m_NextDirection;
    float m_fStartRotation;
    float m_fEndRotation;
    float m_fRotation;

}
