using UnityEngine;

/// <summary>
/// Jump height combines the curve value, a linear blend from start to landing height, and a falling
/// offset.
/// </summary>
public class cPlayerBehaviourJump : cPlayerBehaviour
{
    private Vector3 m_StartPosition;
    private float m_fStartHeight;
    private float m_fEndHeight;
    private float m_fFallingOffset;

    public cPlayerBehaviourJump(AnimationCurve Animation, Vector3 StartPosition)
        : base(Animation)
    {
        m_StartPosition = StartPosition;
        m_fStartHeight = StartPosition.y;
    }

    public override void Update()
    {
        if (!cGame.IsPaused())
        {
            base.Update();
        }
    }

    public void Start(cTile Tile)
    {
        CalculateLandHeight(Tile);

        base.Start();
    }

    public override void Stop()
    {
        base.Stop();

        // Once landed, the landing height becomes the base height for the next jump.
        m_fStartHeight = m_fEndHeight;
    }

    public override void Reset()
    {
        base.Reset();

        m_fStartHeight = m_StartPosition.y;
        m_fFallingOffset = 0;
    }

    // override this as we just need te y as a straight curve
    public override float GetPositionY()
    {
        if (!IsDone())
        {
            float fProgress = (m_fTimer / m_fAnimationTime);
            // The falling term grows with the fifth power of progress, so the drop comes almost
            // entirely at the end; at half progress it is about 3% of the offset.
            return m_fValue + (m_fStartHeight + (m_fEndHeight - m_fStartHeight)*fProgress) + (m_fFallingOffset * Mathf.Pow(fProgress, 5));
        }

        return m_fStartHeight + m_fFallingOffset;
    }

    // nasty function that has to work out how high the player should land up
    private void CalculateLandHeight(cTile Tile)
    {
        // if there's a tile, then go on taht
        if (Tile != null)
        {
            Vector3 Dimensions = Tile.GetDimensions();
            // Landing height is the tile's height minus one, measured from the start y; with no
            // tile the player lands one unit lower with a falling offset of -2.
            m_fEndHeight = Dimensions.y - 1 + m_StartPosition.y;

            m_fFallingOffset = Tile.GetFallingOffset();
        }
        else
        {
            m_fEndHeight = -1 + m_StartPosition.y;

            m_fFallingOffset = -2;
        }
    }
}
