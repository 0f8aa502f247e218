/*
 * Moves a pooled projectile along its local negative z from its parent's origin over a set time,
 * then returns it to the pool; it is also returned whenever it is disabled.
 */
using UnityEngine;

public class cProjectile : MonoBehaviour
{
    private float m_fShotDistance;
    private float m_fShotTime;
    private float m_fTimer;

    void OnDisable()
    {
        Done();
    }

    void Update()
    {
        if (gameObject.activeSelf && !cGame.IsPaused())
        {
            m_fTimer = Mathf.Clamp(m_fTimer + Time.deltaTime, 0, m_fShotTime);
            // Travel is linear; e.g. a distance of 10 over 2 seconds puts it at z -2.5 after 0.5
            // seconds.
            transform.localPosition = new Vector3(0, 0, -m_fShotDistance * (m_fTimer / m_fShotTime));
            if (m_fTimer == m_fShotTime)
            {
                Done();
            }
        }
    }

    /// <summary>
    /// Must be called with a positive time before the projectile updates, since Update divides by
    /// it.
    /// </summary>
    public void Fire(float fShotDistance, float fShotTime)
    {
        m_fShotDistance = fShotDistance;
        m_fShotTime = fShotTime;
        m_fTimer = 0;
        transform.localPosition = Vector3.zero;
        transform.localEulerAngles = new Vector3(0, 180, 0);
    }

    public void Done()
    {
        cObjectManager MyObjectManager = cObjectManager.GetInstance();
        if (MyObjectManager != null)
        {
            MyObjectManager.DoneWithObject(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
