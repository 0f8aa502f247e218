/*
 * Shows a coin reward message and hides the popup after m_TimeOnScreen seconds. The countdown
 * starts when the base popup reports that its transition in has finished. A static accessor
 * returns the most recently awakened instance.
 */
using UnityEngine;
using TMPro;

public class cCoinRewardPopup : cPopup
{
    public TextMeshProUGUI m_CoinsText;
    public float m_TimeOnScreen = 3.0f;

    private float m_fTimer = 0.0f;
    
    private static cCoinRewardPopup ms_Instance = null;

    public static cCoinRewardPopup GetInstance()
    {
        return ms_Instance;
    }

    void Awake()
    {
        base.Awake();

        ms_Instance = this;
    }

    void OnDestroy()
    {
        ms_Instance = null;
    }

    void Update()
    {
        base.Update();

        // A negative timer means the countdown is done, so Activate(false) runs once per showing
        // rather than on every frame until the popup closes.
        if ((m_bTransitionedIn) && (m_fTimer >= 0.0f))
        {
            m_fTimer += Time.deltaTime;
            if (m_fTimer >= m_TimeOnScreen)
            {
                m_fTimer = -1.0f;
                Activate(false);
            }
        }
    }

    public override void OnTransitionInFinish()
    {
        base.OnTransitionInFinish();

        m_fTimer = 0.0f;
    }

    public void SetCoinReward(int Coins)
    {
        m_CoinsText.text = Coins + " COINS REWARDED";
    }
} // class cCoinRewardPopup
