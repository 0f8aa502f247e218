/*
 * Drops a hammer a set time after the player lands on this ground. OnPlayerLand starts a countdown
 * and Update runs it while unpaused. Once m_TriggerTime is reached, the hazard object is
 * activated, and its own OnEnable places it at drop height.
 */
using UnityEngine;

public class cHammerGroundBehaviour : MonoBehaviour
{
    public float m_TriggerTime;
    public cDroppingHazardBehaviour m_Hammer;

    private float m_fTimer;
    private bool m_bLanded;
    private bool m_bDropped;

    private void Awake()
    {
        cObjectManager.SetObjectsLayer(gameObject, "Physics");
    }

    private void OnEnable()
    {
        //When this object is enabled, set hammer to inactive and also reset timer
        m_bLanded = false;
        m_bDropped = false;
        m_fTimer = 0.0f;
        m_Hammer.gameObject.SetActive(false);
    }

    private void Update()
    {
        //Start the timer
        if (m_bLanded && !m_bDropped && !cGame.IsPaused())
        {
            m_fTimer += Time.deltaTime;

            if (m_fTimer >= m_TriggerTime)
            {
                m_bDropped = true;
                m_Hammer.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Landing again restarts the countdown from zero and clears the dropped flag.
    /// </summary>
    public void OnPlayerLand()
    {
        m_bLanded = true;
        m_bDropped = false;
        m_fTimer = 0.0f;
    }

    public bool HasLandedOn()
    {
        return m_bLanded;
    }
}
