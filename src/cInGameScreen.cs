/*
 * Game HUD showing the score, the coin total and a set label that starts hidden. Coins refresh
 * every frame, and the game pushes score and set text through the singleton. On enabling, the
 * screen tells its Animator whether it came straight from the start screen and notifies the
 * tutorial. Screenshot builds shrink it to zero scale.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro; 

public class cInGameScreen : cScreen
{
    public TextMeshProUGUI	m_Score;
	public TextMeshProUGUI	m_Coins;
	public TextMeshProUGUI	m_Set;
    public GameObject       m_PauseButton;

	/// <summary>
	/// Stored by OnTransitionInStart and passed to the Animator's FromStart flag in OnEnable.
	/// </summary>
	bool					m_bFromStart;

    //-----------------------------------------------------------------------------
    // Singleton
    //-----------------------------------------------------------------------------
    private static cInGameScreen ms_Instance = null;
    public static cInGameScreen GetInstance()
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
		m_Score.text = cGame.GetInstance().GetScore().ToString();
		m_Coins.text = cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoins().ToString();
        m_Set.text = "SET1";
        // The set label starts hidden each time; SetSet changes only its text, not its visibility.
        m_Set.gameObject.SetActive( false );
        m_PauseButton.SetActive(true);
        if ( cGame.GetInstance().m_ScreenshotBuild )
        {
            this.gameObject.transform.localScale = Vector3.zero;
        }
		gameObject.GetComponent<Animator>().SetBool ("FromStart", m_bFromStart);
        cTutorial.GetInstance().OnGameEnter(this);
    }

    void Update() 
    {
        // Polled each frame so coin changes show up without a callback.
        m_Coins.text = cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoins().ToString();
    }

    void LateUpdate()
    {
        if (cGame.GetInstance().m_ScreenshotBuild)
        {
            // Re-applied after every frame's updates, so while screenshot mode is on, anything
            // that restores the scale is overridden.
            this.gameObject.transform.localScale = Vector3.zero;
        }
    }

	public override void OnTransitionInStart(cUserInterface.eScreens PreviousScreen, cUserInterface.eScreens CurrentScreen)
	{
		base.OnTransitionInStart (PreviousScreen, CurrentScreen);
		m_bFromStart = PreviousScreen == cUserInterface.eScreens.SCREEN_START;
	}

	/// <summary>
	/// Empty override, so the base implementation is not run when transitioning out.
	/// </summary>
	public override void OnTransitionOutFinish(cUserInterface.eScreens CurrentScreen, cUserInterface.eScreens NextScreen)
	{
	}

    //-----------------------------------------------------------------------------
    // Public interface
    //-----------------------------------------------------------------------------
    public void SetScore( int Score )
    {
        m_Score.text = Score.ToString();
    }

	public void SetSet(string Set)
	{
		m_Set.text = Set;
	}
}
