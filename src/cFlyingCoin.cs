/*
 * Moves a UI object from a start to an end world position over m_FlightTime seconds with
 * smoothstep easing, then deactivates it. Fly sets up a flight and activates the object, and
 * cCoinSpaff relies on that active state to tell busy pooled coins from free ones.
 */
using UnityEngine;

public class cFlyingCoin : MonoBehaviour
{
    public float m_FlightTime;
    private bool m_bFlying = false;
    private float m_fTimer;
    private Vector3 m_Start;
    private Vector3 m_End;

    private void Update()
    {
        if (m_bFlying)
        {
            m_fTimer += Time.deltaTime;
            // Once the flight time is reached the object is hidden without being snapped to End,
            // so its last drawn position comes from the previous frame.
            if (m_fTimer >= m_FlightTime)
            {
                m_bFlying = false;
                gameObject.SetActive(false);
            }
            else
            {
                // The easing is symmetric, so at half the flight time t is 0.5 and the coin sits
                // exactly midway.
                float t = Mathf.SmoothStep(0.0f, 1.0f, m_fTimer / m_FlightTime);
                Vector3 cPos = m_Start + ((m_End - m_Start) * t);
                gameObject.GetComponent<RectTransform>().position = cPos;
            }
        }
    }

    public void Fly(Vector3 Start, Vector3 End)
    {
        m_Start = Start;
        m_End = End;
        m_fTimer = 0.0f;
        m_bFlying = true;
        gameObject.GetComponent<RectTransform>().position = Start;
        gameObject.GetComponent<RectTransform>().localEulerAngles = Vector3.zero;
        gameObject.SetActive(true);
    }
} // class cFlyingCoin
