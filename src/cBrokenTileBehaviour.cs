using UnityEngine;

/// <summary>
/// A floor tile that shakes after the player lands, then falls, taking the player with it and
/// killing them unless they have left.
/// </summary>
public class cBrokenTileBehaviour : MonoBehaviour
{
    private enum eState
    {
        STATE_IDLE,
        STATE_SHAKING,
        STATE_FALLING,
        STATE_FALLEN
    }

    //The broken object
    public GameObject m_BrokenObject;
    //Optional unbroken object, which will be swapped to the broken object upon landing
    public GameObject m_UnbrokenObject;

    //'Shaking' when player lands, set shaking vectors
    public AnimationCurve m_LandingShake;

    //'Falling' when shake completes
    public AnimationCurve m_Falling;

    private eState m_State = eState.STATE_IDLE;
    private float m_fTimer = 0.0f;

    private cTile.eTileTypes m_SubTileType;

    private Vector3 m_BrokenStartPosition;

    private float m_fShakeTime;
    private float m_fFallTime;

    private bool m_bAttachPlayer = true;

	void Awake()
    {
        // The resting position is captured once in Awake. Shake and fall offsets are applied
        // relative to it.
        m_BrokenStartPosition = m_BrokenObject.transform.localPosition;

        // The shake and fall durations come from the last key of each curve.
        m_fShakeTime = m_LandingShake.keys[m_LandingShake.length - 1].time;
        m_fFallTime = m_Falling.keys[m_Falling.length - 1].time;
    }

    void Update()
    {
        if(cGame.IsPaused() == false)
        {
            // Idle and fallen do nothing until OnPlayerLand or re-enable.
            switch (m_State)
            {
                case eState.STATE_SHAKING:
                    m_fTimer = Mathf.Clamp(m_fTimer + Time.deltaTime, 0.0f, m_fShakeTime);

                    //Position = Shake animation
                    float fShakeValue = m_LandingShake.Evaluate(m_fTimer);
                    // The shake offsets x only. The fall curve offsets y, so it should go negative
                    // to drop the tile.
                    m_BrokenObject.transform.localPosition = new Vector3(m_BrokenStartPosition.x + fShakeValue, 
                        m_BrokenStartPosition.y, m_BrokenStartPosition.z);

                    if (m_fTimer == m_fShakeTime)
                    {
                        //Swap to falling
                        m_fTimer = 0.0f;
                        m_State = eState.STATE_FALLING;

                        //Play sound
                        cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.FLOOR_BREAK);

                        //Attach player
                        if (m_bAttachPlayer)
                        {
                            // The player is attached only if they have not left during the shake.
                            cPlayerController.GetInstance().AttachToObject(m_BrokenObject, false);
                        }
                    }
                    break;
                case eState.STATE_FALLING:
                    m_fTimer = Mathf.Clamp(m_fTimer + Time.deltaTime, 0.0f, m_fFallTime);
                    //Position = Start position modified by falling curve
                    float fFallAmount = m_Falling.Evaluate(m_fTimer);
                    m_BrokenObject.transform.localPosition = new Vector3(m_BrokenStartPosition.x, m_BrokenStartPosition.y + fFallAmount, 
                        m_BrokenStartPosition.z);
                    if (m_fTimer == m_fFallTime)
                    {
                        m_fTimer = 0.0f;
                        m_State = eState.STATE_FALLEN;

                        // Death happens only if the player was still on the tile when it finished
                        // falling.
                        if (m_bAttachPlayer)
                        {
                            //Kill player
                            cPlayerController.GetInstance().InstantKill();
                        }
                    }
                    break;
            }
        }
        
    }

    /// <summary>
    /// Re-enabling restores the intact tile, and shows the unbroken object when there is one.
    /// </summary>
    private void OnEnable()
    {
        //Reset state & idle animation
        m_State = eState.STATE_IDLE;
        m_fTimer = 0.0f;
        m_BrokenObject.transform.localPosition = m_BrokenStartPosition;
        m_bAttachPlayer = true;

        //Reset unbroken object
        if (m_UnbrokenObject != null)
        {
            m_UnbrokenObject.SetActive(true);
            m_BrokenObject.SetActive(false);
        }
        else
        {
            m_BrokenObject.SetActive(true);
        }
    }

    /// <summary>
    /// Restarts the break sequence from shaking, even if the tile is already falling.
    /// </summary>
    public void OnPlayerLand()
    {
        //Play sound
        cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.FLOOR_CRACK);

        //Started to break - swap to shaking state
        m_State = eState.STATE_SHAKING;
        m_fTimer = 0.0f;
        //If the player has died and the tile has broken beneath them, we don't want to attach their position while the tile is falling!
        m_bAttachPlayer = true;

        if (m_UnbrokenObject != null)
        {
            m_UnbrokenObject.SetActive(false);
            m_BrokenObject.SetActive(true);
        }
    }

    /// <summary>
    /// Leaving before the shake ends prevents both the attachment and the kill.
    /// </summary>
    public void OnPlayerLeave()
    {
        m_bAttachPlayer = false;
    }

    public bool IsDone()
    {
        //This object is finished after it has fallen
        return (m_State == eState.STATE_FALLEN);
    }
}
