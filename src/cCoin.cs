/*
 * Runs one coin pickup that appears either as a spinning coin or, by chance, as a pooled pot of
 * gold. Show puts it into the idle state, where SetState picks which of the two to display.
 * Collect is accepted only while idle; it credits the save data and starts the collected state.
 * Update then plays the rise curve and, once the collection time has passed, switches to the
 * effect state, which hides the pickup and shows the collect effect. The pickup stays in that
 * state until Show is called again, and m_fTimer is shared by all states and zeroed on every state
 * change.
 */
using System;
using UnityEngine;

public class cCoin : MonoBehaviour
{
    private enum eState
    {
        STATE_IDLE,
        STATE_COLLECTED,
        STATE_EFFECT
    }

    /// <summary>
    /// Curve of the coin's height offset over time during collection; the time of its last key is
    /// how long collection lasts for a normal coin.
    /// </summary>
    private AnimationCurve m_CollectionAnimation;
    private float m_CollectionTime;
    private eState m_State;
    private GameObject m_CoinObject;
    private GameObject m_PotoGold;
    private GameObject m_CollectEffect;
    private Vector3 m_StartPosition;
    private bool m_bPotogold;
    private float m_fTimer;
    /// <summary>
    /// Seconds for one full turn about y: 2 while idle, 0.3 once collected.
    /// </summary>
    private float m_RotationTime = 2;

    void Awake()
    {
        // The visual coin is searched for by name anywhere below this object, not only among
        // direct children.
        m_CoinObject = cObjectManager.GetChildObject(gameObject, "general_coin");
        cObjectManager.SetObjectsLayer(m_CoinObject, "Physics");

        // Remembered so each idle reset and the rise animation work relative to the coin's
        // authored spot.
        m_StartPosition = m_CoinObject.transform.localPosition;

        m_CoinObject.SetActive(false);

        m_CollectionAnimation = cSetManager.GetInstance().m_CoinCollectAnimation;
        // The curve needs at least one key; e.g. a curve whose last key is at 0.6 makes collection
        // last 0.6 seconds.
        m_CollectionTime = m_CollectionAnimation.keys[m_CollectionAnimation.length - 1].time;

        // Each coin keeps its own effect instance parented to it, hidden until the effect state.
        m_CollectEffect = Instantiate(cObjectManager.GetInstance().m_CoinCollectEffectTemplate);
        m_CollectEffect.transform.SetParent(gameObject.transform);
        m_CollectEffect.transform.localScale = Vector3.one;
        m_CollectEffect.transform.localEulerAngles = new Vector3(270, 0, 0);
        m_CollectEffect.SetActive(false);
    }

    public void Show()
    {
        this.gameObject.SetActive(true);

        SetState(eState.STATE_IDLE);
    }

    void Update()
    {
        // The timer runs in every state, but only the collected state reads it.
        m_fTimer += Time.deltaTime;

        switch (m_State)
        {
            case eState.STATE_COLLECTED:
                {
                    // Once the duration has passed the pickup moves to the effect state; for a pot
                    // of gold that is after 0.1 seconds.
                    if (m_fTimer >= m_CollectionTime)
                    {
                        m_fTimer = m_CollectionTime;
                        SetState(eState.STATE_EFFECT);
                    }

                    // A pot of gold does not rise; only the coin follows the curve, as a y offset
                    // from its start position.
                    if (!m_bPotogold)
                    {
                        float fValue = m_CollectionAnimation.Evaluate(m_fTimer);
                        m_CoinObject.transform.localPosition = new Vector3(m_StartPosition.x, m_StartPosition.y + fValue, m_StartPosition.z);
                    }
                }
                break;
        }

        if (!m_bPotogold)
        {
            // Turns 360 degrees every m_RotationTime seconds; e.g. a 0.0166 second frame with a 2
            // second turn adds about 3 degrees.
            float fAmount = Time.deltaTime / m_RotationTime;
            fAmount *= 360;
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y + fAmount, 0);
        }
    }

    public void Collect()
    {
        // Only the idle state accepts collection, so calls after the first are ignored until Show
        // resets the pickup.
        switch (m_State)
        {
            case eState.STATE_IDLE:
                {
                    // Credits 1 coin, or the remote pot of gold value, and passes along whether
                    // this was a pot of gold.
                    cSaveDataComponent_Player.GetInstance().GetSaveData().AddCoins(GetValue(), m_bPotogold);

                    // play sound
                    cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.COIN_COLLECT);

                    SetState(eState.STATE_COLLECTED);

                    cGame.GetInstance().OnCoinCollect();
                }
                break;
        }
    }

    private void SetState(eState State)
    {
        // Every state change restarts the shared timer.
        m_fTimer = 0;
        m_State = State;

        switch (m_State)
        {
            case eState.STATE_IDLE:
                {
                    // A pot of gold from the previous round goes back to the pool before a new
                    // choice is made.
                    if (m_PotoGold != null)
                    {
                        cObjectManager.GetInstance().DoneWithObject(m_PotoGold);
                        m_PotoGold = null;
                    }

                    // A pot of gold appears only when it is unlocked and a random roll falls at or
                    // below the remote probability; e.g. a probability of 0.2 with a roll of 0.15
                    // picks one.
                    m_bPotogold = cPlayerManager.GetInstance().IsPotoGoldUnlocked();
                    if (m_bPotogold)
                    {
                        // is it time for potogold
                        float fProbability = UnityEngine.Random.Range(0.0f, 1.0f);
                        m_bPotogold = (fProbability <= cRemoteVariables.GetInstance().m_PotogoldSpawnProbabiity);
                    }

                    if (m_bPotogold)
                    {
                        m_PotoGold = cObjectManager.GetInstance().GetFreeObject(cObjectManager.eObjectTypes.OBJECT_TYPE_POTOGOLD, gameObject);
                        if (m_PotoGold != null)
                        {
                            m_PotoGold.SetActive(true);
                            m_CoinObject.SetActive(false);
                            m_CollectEffect.SetActive(false);

                            m_CollectEffect.transform.localPosition = new Vector3(m_StartPosition.x, m_StartPosition.y, m_StartPosition.z);
                            m_PotoGold.transform.localEulerAngles = Vector3.zero;
                            // A pot of gold skips the rise, so its effect starts 0.1 seconds after
                            // collection.
                            m_CollectionTime = 0.1f;
                            transform.localEulerAngles = Vector3.zero;
                        }
                        else
                        {
                            // With every pot of gold copy in use, the pickup falls back to a
                            // normal coin.
                            m_bPotogold = false;
                        }
                    }

                    if (!m_bPotogold)
                    {
                        if (m_PotoGold != null)
                        {
                            m_PotoGold.SetActive(false);
                        }

                        m_CoinObject.SetActive(true);
                        m_CoinObject.transform.localPosition = m_StartPosition;

                        m_CollectEffect.SetActive(false);
                        // The time is reset first, so after a pot of gold the curve is read at its
                        // end rather than at 0.1 seconds.
                        m_CollectionTime = m_CollectionAnimation.keys[m_CollectionAnimation.length - 1].time;
                        // The effect is placed at the height where the rise curve ends.
                        m_CollectEffect.transform.localPosition = new Vector3(m_StartPosition.x, m_StartPosition.y + m_CollectionAnimation.Evaluate(m_CollectionTime), m_StartPosition.z);

                        m_RotationTime = 2;
                        // A random starting angle means coins shown together start at different
                        // angles.
                        transform.localEulerAngles = new Vector3(0, UnityEngine.Random.Range(0.0f, 360.0f), 0);
                    }
                }
                break;

            case eState.STATE_COLLECTED:
                m_RotationTime = 0.3f;
                break;

            case eState.STATE_EFFECT:
                {
                    if (m_PotoGold != null)
                    {
                        m_PotoGold.SetActive(false);
                    }
                    // Both visuals are hidden, whichever one was showing, leaving only the effect.
                    m_CoinObject.SetActive(false);

                    m_CollectEffect.SetActive(true);
                }
                break;
        }
    }

    private int GetValue()
    {
        return m_bPotogold ? cRemoteVariables.GetInstance().m_PotogoldValue : 1;
    }
}
