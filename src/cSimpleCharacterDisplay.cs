/*
 * Parents a given character object under this node, resets its transform and shows it, optionally
 * spinning it about Y. Disabling this node hides the character and lets go of it.
 */
using UnityEngine;

/** Simple script to just show a character. */
public class cSimpleCharacterDisplay : MonoBehaviour
{
    public float m_RotationSpeed = 60.0f;

    private GameObject m_Player;
    private bool m_bRotating;

    private void OnDisable()
    {
        if (m_Player != null)
        {
            m_Player.SetActive(false);
            m_Player = null;
        }
    }

    void Update()
    {
        if (m_bRotating && m_Player != null)
        {
            // The Y angle is read back and advanced each frame, so at 60 degrees per second one
            // turn takes six seconds. X and Z are forced to zero.
            float fYRotation = m_Player.transform.localEulerAngles.y;
            fYRotation += m_RotationSpeed * Time.deltaTime;
            m_Player.transform.localEulerAngles = new Vector3(0,fYRotation, 0);
        }
    }

    public void Show(GameObject Player, bool bStartRotating)
    {
        gameObject.SetActive(true);

        m_bRotating = bStartRotating;

        m_Player = Player;
        // The character leaves its previous parent. The local resets then place it at this node's
        // origin at unit scale.
        m_Player.transform.SetParent(gameObject.transform);
        m_Player.transform.localPosition = Vector3.zero;
        m_Player.transform.localScale = Vector3.one;
        m_Player.transform.localEulerAngles = Vector3.zero;

        // Turning it off and on makes the character's disable and enable handlers run again even
        // if it was already active.
        m_Player.SetActive(false);
        m_Player.SetActive(true);

        // The character's first child gets this fixed orientation on every Show.
        m_Player.transform.GetChild(0).localEulerAngles = new Vector3(270, 270, 0);
        m_Player.GetComponent<cPlayer>().SetGreyscale(false);
    }

    public void StartRotating()
    {
        m_bRotating = true;
    }
} // class cSimpleCharacterDisplay
