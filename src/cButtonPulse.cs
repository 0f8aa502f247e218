/*
 * Swaps the Image on this object between its starting sprite and m_SwapSprite, once every
 * m_SwapTime seconds after an initial wait of m_Delay. Each enable starts again from the starting
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class cButtonPulse : MonoBehaviour
{
    public Sprite m_SwapSprite;
    public float m_SwapTime;
    public float m_Delay;

    private Sprite m_StartSprite;
    private float m_fTimer;
    private bool m_bSwapped;

    void Awake()
    {
        m_StartSprite = GetComponent<Image>().sprite;
    }
   
    void OnEnable()
    {
        m_bSwapped = false;
        // A negative start stretches only the first interval. With a delay of 1 and a swap time of
        // 0.5, the first swap comes 1.5 seconds after enabling.
        m_fTimer = -m_Delay;
        GetComponent<Image>().sprite = m_StartSprite;
    }

    void Update()
    {
        m_fTimer += Time.deltaTime;

        if(m_fTimer >= m_SwapTime)
        {
            if(m_bSwapped)
            {
                GetComponent<Image>().sprite = m_StartSprite;
            }
            else
            {
                GetComponent<Image>().sprite = m_SwapSprite;
            }

            m_bSwapped = !m_bSwapped;
            // Resetting to zero instead of subtracting drops any overshoot, so frame timing makes
            // the intervals slightly uneven.
            m_fTimer = 0.0f;
        }

    }
} // class cButtonPulse
