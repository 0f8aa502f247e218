/*
 * Shows the most recently purchased character with its name, then waits until Animator layer 0 has
 * played its current state through once. It then captures a screenshot at the end of the frame and
 * starts the character rotating. GetScreenshot returns that texture until the screen is disabled
 * or a new capture replaces it.
 */
using System.Collections;
using UnityEngine;
using TMPro;

public class cShareScreen : cScreen
{
    public static eGameState ms_NextState = eGameState.STATE_CHARACTER_SELECT;

    private static cShareScreen ms_Instance;
    public static cShareScreen GetInstance()
    {
        return ms_Instance;
    }

    public TextMeshProUGUI m_PlayerName;
    public GameObject m_PlayerNode;
    private GameObject m_Player = null;

    private Texture2D m_Screenshot = null;
    private bool m_bTakenScreenshot = false;

    private void Awake()
    {
        ms_Instance = this;
    }

    private void OnDestroy()
    {
        ms_Instance = null;
    }

    private void OnEnable()
    {
        int iPlayerID = cPlayerManager.GetLastPurchaseID();

        m_Player = cPlayerManager.GetInstance().GetCharacterSelectPlayer(iPlayerID);
        if (m_Player != null)
        {
            m_PlayerNode.GetComponent<cSimpleCharacterDisplay>().Show(m_Player, false);
            m_PlayerName.text = m_Player.GetComponent<cPlayer>().m_PlayerName;
        }

        // Re-arms the capture each time the screen is shown.
        m_bTakenScreenshot = false;
    }

    private void OnDisable()
    {
        DeleteScreenshot();
    }

    private void Update()
    {
        if (m_bTakenScreenshot == false)
        {
            Animator Anim = GetComponent<Animator>();

            if (Anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
            {
                // The flag is set before the coroutine starts so the capture begins only once per
                // enable.
                m_bTakenScreenshot = true;
                StartCoroutine(TakeScreenshot());
            }
        }
    }

    public cPlayer GetPlayer()
    {
        if (m_Player != null)
        {
            return m_Player.GetComponent<cPlayer>();
        }

        return null;
    }

    public void SelectCharacter()
    {
        if (m_Player != null)
        {
            m_Player.GetComponent<cPlayer>().Select();
        }
    }

    public Texture2D GetScreenshot()
    {
        return m_Screenshot;
    }
    
    IEnumerator TakeScreenshot()
    {
        DeleteScreenshot();

        // Waits for the frame to finish rendering so the capture includes it.
        yield return new WaitForEndOfFrame();

        m_Screenshot = ElneRex.FatApp.GetInstance().TakeScreenshot();

        m_PlayerNode.GetComponent<cSimpleCharacterDisplay>().StartRotating();
    }

    private void DeleteScreenshot()
    {
        if (m_Screenshot != null)
        {
            // DestroyImmediate frees the texture at once, and GC.Collect then forces a garbage
            // collection.
            GameObject.DestroyImmediate(m_Screenshot);
            m_Screenshot = null;

            System.GC.Collect();
        }
    }
}
