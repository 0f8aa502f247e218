/*
 * Moves the player along a straight line with an animated progress curve: Start sets the target as
 * an offset from a base position, the X and Z getters add that offset scaled by the curve value
 * while the move runs, and Stop commits the offset as the new base.
 */
using UnityEngine;

public class cPlayerBehaviourMovement : cPlayerBehaviour
{

    public cPlayerBehaviourMovement(AnimationCurve Animation, Vector3 StartPosition) : base(Animation, true)
    {
        m_StartPosition = StartPosition;
        m_CurrentPosition = StartPosition;
        // The curve's value at the base's animation time, taken as the length of one move;
        // GetMoveSpeed divides it by that time, and a zero time gives infinity or NaN rather than
        // an error.
        m_fMoveDistance = Animation.Evaluate(m_fAnimationTime);
    }

    public override void Update()
    {
        // Do not update if we are paused
        if (!cGame.IsPaused())
        {
            base.Update();
        }
    }

    public void Start(Vector3 MoveFrom, Vector3 MoveTo)
    {
        m_CurrentPosition = MoveFrom;
        // For example, from (0, 0, 2) to (1, 0, 2) the amount is (1, 0, 0), so at curve value 0.5
        // GetPositionX gives 0.5.
        Vector3 Amount = MoveTo - m_CurrentPosition;
        base.Start(Amount);
    }

    public override void Reset()
    {
        base.Reset();
        m_CurrentPosition = m_StartPosition;
    }

    public void OnPositionReset(float fOffset)
    {
        // Keeps the base in step when the world is shifted along z, so an unfinished move
        // continues from the shifted spot.
        m_CurrentPosition.z += fOffset;
    }

    public void OnPlayerLand(cTile Tile)
    {
        if (Tile.ShouldLandOnCentre())
        {
            m_CurrentPosition = Tile.GetWorldPosition();
        }
    }

    public override void Stop()
    {
        base.Stop();
        // Adds the full amount, so the base lands on the target even if the curve value never
        // reached 1.
        m_CurrentPosition += m_Amount;
    }

    public override float GetPositionX()
    {
        if (IsDone())
            return m_CurrentPosition.x;
        return m_CurrentPosition.x + m_Amount.x * m_fValue;
    }

    public override float GetPositionZ()
    {
        if (IsDone())
            return m_CurrentPosition.z;
        return m_CurrentPosition.z + m_Amount.z * m_fValue;
    }

    public float GetMoveDistance()
    {
        return m_fMoveDistance;
    }

    public float GetMoveSpeed()
    {
        return m_fMoveDistance / m_fAnimationTime;
    }

    public Vector3 GetStartPosition()
    {
        return m_StartPosition;
    }

    Vector3 m_StartPosition;
    Vector3 m_CurrentPosition;
    float m_fMoveDistance;

}
