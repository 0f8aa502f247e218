/*
 * Squashes the player: GetScaleY returns one minus the animated value, so 0.25 gives a height
 * scale of 0.75.
 */
using UnityEngine;

public class cPlayerBehaviourPress : cPlayerBehaviour {

    public cPlayerBehaviourPress(AnimationCurve Animation) : base(Animation, false)
    {
    }

    public override void Update()
    {
        base.Update();
    }

    public override float GetScaleY()
    {
        return 1.0f - this.m_fValue;
    }
}
