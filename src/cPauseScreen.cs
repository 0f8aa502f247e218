/*
 * Pause overlay that swaps between a paused label and a numeric countdown. Enabling always returns
 * it to the paused label. The caller drives the countdown through StartCountdown, UpdateCountdown
 * and StopCountdown.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cPauseScreen : cScreen
{
    public TextMeshProUGUI m_PausedText;
    public TextMeshProUGUI m_CountdownText;

    //-----------------------------------------------------------------------------
    // singleton
    //-----------------------------------------------------------------------------
    private static cPauseScreen ms_Instance = null;
    public static cPauseScreen GetInstance()
    {
        return ms_Instance;
    }

    //-----------------------------------------------------------------------------
    // cScreen interface
    //-----------------------------------------------------------------------------
    void Awake()
    {
        ms_Instance = this;
    }

    void OnDestroy()
    {
        ms_Instance = null;
    }

    void OnEnable()
	{
        StopCountdown();
    }

    //-----------------------------------------------------------------------------
    // Public interface
    //-----------------------------------------------------------------------------
    public void StartCountdown(float fTime)
    {
        m_PausedText.gameObject.SetActive(false);
        m_CountdownText.gameObject.SetActive(true);
        // Truncates without adding one, so StartCountdown(3.0f) shows 3.
        m_CountdownText.text = ( (int)fTime ).ToString();
    }

    public void UpdateCountdown(float fTime)
    {
        // Adds one after truncating so the shown number rounds up. For example, 2.4 gives 3, and
        // 0.5 still shows 1 rather than 0.
        m_CountdownText.text = ( (int)fTime +1 ).ToString();
    }

    public void StopCountdown()
    {
        m_PausedText.gameObject.SetActive(true);
        m_CountdownText.gameObject.SetActive(false);
    }
}
