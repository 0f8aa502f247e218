/*
 * Shows this object's children one at a time in a loop. Awake hides them all, OnEnable shows the
 * first, and Update advances to the next child every m_SwapTime seconds, adding a random pause
 * after the last child.
 */
using UnityEngine;

public class cAnimatingObjectBehaviour : MonoBehaviour
{
    //Animates between objects
    public float m_SwapTime;
    public float m_MinTimeBetweenCycles;
    public float m_MaxTimeBetweenCycles;

    private int m_CurrentObject = 0;
    private float m_fTimer = 0.0f;
    private float m_fTimeBetweenCycles = 0.0f;

	private void Awake()
    {
        //Disable all objects
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }

        m_fTimeBetweenCycles = Random.Range(m_MinTimeBetweenCycles, m_MaxTimeBetweenCycles);
    }

    /// <summary>
    /// Starting the timer below zero adds the pause before the first swap. With a 2 s pause and a
    /// 0.5 s swap time, child 0 stays for 2.5 s.
    /// </summary>
    private void OnEnable()
    {
        if (transform.childCount > 0)
        {
            //Reset
            transform.GetChild(m_CurrentObject).gameObject.SetActive(false);
            m_CurrentObject = 0;
            transform.GetChild(m_CurrentObject).gameObject.SetActive(true);
        }

        //Negate delay time
        m_fTimer = -m_fTimeBetweenCycles;
    }

    private void Update()
    {
        if (transform.childCount > 0)
        {
            m_fTimer += Time.deltaTime;

            if (m_fTimer >= m_SwapTime)
            {
                transform.GetChild(m_CurrentObject).gameObject.SetActive(false);
                // Subtracting rather than zeroing keeps the overshoot, so timing does not drift.
                // At most one swap happens per frame.
                m_fTimer -= m_SwapTime;

                m_CurrentObject++;
                if (m_CurrentObject >= transform.childCount)
                {
                    m_CurrentObject = 0;
                    // Child 0 is shown below and holds for pause plus swap time. The new pause is
                    // drawn afterwards, so it applies to the next wrap.
                    m_fTimer -= m_fTimeBetweenCycles;
                    m_fTimeBetweenCycles = Random.Range(m_MinTimeBetweenCycles, m_MaxTimeBetweenCycles);
                }

                transform.GetChild(m_CurrentObject).gameObject.SetActive(true);
            }
        }
    }
}
