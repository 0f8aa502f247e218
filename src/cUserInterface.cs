/*
 * Owns the instantiated screen and popup canvases and sequences screen changes. Awake clones each
 * template, binds it to m_Camera and hides it, then switches straight to the splash screen. A
 * change is requested through ActivateScreen, directly or via StateChanged, which maps game states
 * to screens. If the outgoing screen's OnTransitionOutStart returns true, the switch waits in
 * Update until that screen's animator reaches a state tagged Finished; otherwise SwitchScreen runs
 * at once. Update also reports OnTransitionInFinish once the new screen's Started animation has
 * played through, and m_NextScreen is what IsTransitioning reports.
 */
using UnityEngine;
using System.Collections.Generic;

public class cUserInterface : MonoBehaviour
{
	/// <summary>
	/// Values from SCREEN_SPLASH up index m_Screens directly, so m_ScreenTemplates must list
	/// screens in this order; for example SCREEN_RESULTS is 7 and selects m_Screens[7]. SCREEN_NONE
	/// (-1) means no screen.
	/// </summary>
	public enum eScreens
    {
        //UI
		SCREEN_NONE = -1,
        SCREEN_SPLASH = 0,
        SCREEN_START,
        SCREEN_CREDITS, 
        SCREEN_CHARACTER_SELECT, 
        SCREEN_SPECIAL_PURCHASE, 
        SCREEN_INGAME, 
        SCREEN_PAUSED, 
        SCREEN_RESULTS, 
		SCREEN_GATCHA,
		SCREEN_GIFT,
		SCREEN_SHARE,
		SCREEN_MESSAGE
    };

	/// <summary>
	/// Values index m_Popups, so m_PopupTemplates must follow this order; POPUP_COIN_REWARD is 0.
	/// </summary>
	public enum ePopups
	{
		POPUP_COIN_REWARD
	}

    private GameObject m_ScreenEffects = null;
    private List<GameObject> m_Screens = new List<GameObject>();
    private List<GameObject> m_Popups = new List<GameObject>();
    /// <summary>
    /// SCREEN_NONE only until the splash switch at the end of Awake.
    /// </summary>
    private eScreens m_CurrentScreen = eScreens.SCREEN_NONE;
    /// <summary>
    /// Pending target of a deferred switch; SCREEN_NONE when no transition is in progress.
    /// </summary>
    private eScreens m_NextScreen = eScreens.SCREEN_NONE;

	public Camera m_Camera;
	public Camera m_3DUICamera;

	public GameObject m_ScreenEffectsTemplate;
    public List<GameObject> m_ScreenTemplates;
    public List<GameObject> m_PopupTemplates;

    //////// SINGLETON

	private static cUserInterface ms_Instance = null;

	public static cUserInterface GetInstance()
	{
		return ms_Instance;
	}

    void Awake()
    {
        ms_Instance = this;

		m_ScreenEffects = Instantiate(m_ScreenEffectsTemplate);
		m_ScreenEffects.GetComponent<Canvas>().worldCamera = m_Camera;
		m_ScreenEffects.SetActive(true);

		m_3DUICamera.gameObject.SetActive(false);

        for(int i = 0; i < m_ScreenTemplates.Count; ++i)
        {
            // The template is deactivated before cloning, so each clone starts inactive and its
            // Awake and OnEnable wait until SwitchScreen activates it.
            m_ScreenTemplates[i].SetActive(false);
            m_Screens.Add(Instantiate(m_ScreenTemplates[i]));
			m_Screens[i].GetComponent<Canvas>().worldCamera = m_Camera;
            m_Screens[i].SetActive(false);
        }

        for(int i = 0; i < m_PopupTemplates.Count; ++i)
        {
            m_PopupTemplates[i].SetActive(false);
            m_Popups.Add(Instantiate(m_PopupTemplates[i]));
			m_Popups[i].GetComponent<Canvas>().worldCamera = m_Camera;
            m_Popups[i].SetActive(false);
        }

        // m_CurrentScreen is still SCREEN_NONE, so ActivateScreen switches immediately and the
        // splash is active when Awake returns.
        ActivateScreen(eScreens.SCREEN_SPLASH);
    }

    void OnDestroy()
    {
        ms_Instance = null;
    }

    public void Reset()
    {
        
    }
	
	// Update is called once per frame
	void Update () 
	{
        if(m_CurrentScreen != eScreens.SCREEN_NONE)
        {
            if(m_NextScreen != eScreens.SCREEN_NONE)
            {
                Animator Anim = m_Screens[(int)m_CurrentScreen].GetComponent<Animator>();
                if(Anim != null)
                {
                    // A deferred switch waits for the outgoing screen's layer-0 state to carry the
                    // Finished tag; a screen with no Animator switches on the next frame.
                    if(Anim.GetCurrentAnimatorStateInfo(0).IsTag("Finished"))
                    {
                        SwitchScreen();
                    }
                }
                else
                {
                    SwitchScreen();
                }
            }
            else
            {
				// With no transition pending, an incoming screen that has not yet transitioned in
				// is finished once its layer-0 state is tagged Started and normalizedTime reaches
				// 1, meaning one full play; a screen without an Animator is finished at once.
				cScreen Screen = m_Screens[(int)m_CurrentScreen].GetComponent<cScreen>();
                if(Screen != null && !Screen.HasTransitionedIn())
                {
                    Animator Anim = m_Screens[(int)m_CurrentScreen].GetComponent<Animator>();
                    if(Anim != null)
                    {
                        if(Anim.GetCurrentAnimatorStateInfo(0).IsTag("Started"))
                        {
                            if(Anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f)
                            {
                                Screen.OnTransitionInFinish();
                            }
                        }
                    }
                    else
                    {
                        Screen.OnTransitionInFinish();
                    }
                }
			}
        }
    }

    /// <summary>
    /// States with no case leave the screen unchanged; STATE_DYING only hides the in-game pause
    /// button and does not switch screens.
    /// </summary>
    public void StateChanged(eGameState PreviousState, eGameState NextState)
    {
        switch(NextState)
        {
            case eGameState.STATE_MAIN_MENU:
                ActivateScreen(eScreens.SCREEN_START);
                break;
            case eGameState.STATE_CREDITS:
                ActivateScreen(eScreens.SCREEN_CREDITS);
                break;
            case eGameState.STATE_CHARACTER_SELECT:
                ActivateScreen(eScreens.SCREEN_CHARACTER_SELECT);
                break;
            case eGameState.STATE_SPECIAL_PURCHASE:
            	ActivateScreen(eScreens.SCREEN_SPECIAL_PURCHASE);
            	break;
            case eGameState.STATE_PLAYING:
                ActivateScreen(eScreens.SCREEN_INGAME);
                break;
            case eGameState.STATE_PAUSED:
                ActivateScreen(eScreens.SCREEN_PAUSED);
                break;
            case eGameState.STATE_DYING:
                if(cInGameScreen.GetInstance() != null && cInGameScreen.GetInstance().m_PauseButton != null)
                {
                    cInGameScreen.GetInstance().m_PauseButton.SetActive(false);
                }
                break;
            case eGameState.STATE_DEAD:
                ActivateScreen(eScreens.SCREEN_RESULTS);
                break;
			case eGameState.STATE_GATCHA:
				ActivateScreen(eScreens.SCREEN_GATCHA);
				break;
			case eGameState.STATE_GIFT:
				ActivateScreen(eScreens.SCREEN_GIFT);
				break;
			case eGameState.STATE_SHARE:
				ActivateScreen(eScreens.SCREEN_SHARE);
				break;
			case eGameState.STATE_MESSAGE:
				ActivateScreen(eScreens.SCREEN_MESSAGE);
				break;
        }
    }

    public void ActivateScreen(eScreens Screen)
    {
        // A call while a switch is already pending overwrites the target and asks the current
        // screen to start its out transition again.
        m_NextScreen = Screen;
		bool bSwitch = true;

        if(m_CurrentScreen != eScreens.SCREEN_NONE)
        {
			cScreen CurrentScreen = GetScreen(m_CurrentScreen);
            // True means the outgoing screen animates out itself, so the switch is left to Update;
            // false, or no cScreen component, switches immediately.
            if(CurrentScreen != null && CurrentScreen.OnTransitionOutStart(m_CurrentScreen, m_NextScreen))
            {
				bSwitch = false;
            }
        }

        if(bSwitch)
        {
        	SwitchScreen();
        }
    }

    public bool IsTransitioning()
    {
        return m_NextScreen != eScreens.SCREEN_NONE;
    }

    /// <summary>
    /// Returns null for SCREEN_NONE, and also when the screen object has no cScreen component.
    /// </summary>
    public cScreen GetScreen(eScreens Screen)
    {
        if(Screen != eScreens.SCREEN_NONE)
        {
            return m_Screens[(int)Screen].GetComponent<cScreen>();
        }

        return null;
    }

    /// <summary>
    /// True during any pending transition and on every screen except gatcha, gift and character
    /// select, where it stays true only until the screen has transitioned in.
    /// </summary>
    public bool ShowScreenEffects()
    {
        if(m_NextScreen == eScreens.SCREEN_NONE)
        {
            switch(m_CurrentScreen)
            {
				case eScreens.SCREEN_GATCHA:
				case eScreens.SCREEN_GIFT:
                case eScreens.SCREEN_CHARACTER_SELECT:
					return !m_Screens[(int)m_CurrentScreen].GetComponent<cScreen>().HasTransitionedIn();
            }
        }

        return true;
    }

	/// <summary>
	/// The enum value indexes m_Popups directly; cPopup.Activate handles showing or hiding.
	/// </summary>
	public void ActivatePopup(ePopups Popup, bool bActive)
	{
		m_Popups[(int)Popup].GetComponent<cPopup>().Activate(bActive);
	}

	private void SwitchScreen()
	{
		// Every screen is hidden first, so only the target is active afterwards.
		for(int i = 0; i < m_Screens.Count; ++i)
		{
			m_Screens[i].SetActive(false);
		}

		cScreen CurrentScreen = GetScreen(m_CurrentScreen);
		cScreen NextScreen = GetScreen(m_NextScreen);

		if(CurrentScreen != null)
		{
			// Callback order is outgoing OnTransitionOutFinish, then incoming OnTransitionInStart,
			// both given the old and new ids, and only then activation, so the incoming screen's
			// OnEnable runs after OnTransitionInStart.
			CurrentScreen.OnTransitionOutFinish(m_CurrentScreen, m_NextScreen);
		}

		if(NextScreen != null)
		{
			NextScreen.OnTransitionInStart(m_CurrentScreen, m_NextScreen);
		}

		m_CurrentScreen = m_NextScreen;
		m_Screens[(int)m_CurrentScreen].SetActive(true);
		// Clearing the target here ends IsTransitioning and lets Update start watching for the
		// in-transition.
		m_NextScreen = eScreens.SCREEN_NONE;

		// The 3D UI camera is on for these six screens and off for splash, start, credits,
		// in-game, paused and message.
		switch(m_CurrentScreen)
		{
			case eScreens.SCREEN_CHARACTER_SELECT:
			case eScreens.SCREEN_SPECIAL_PURCHASE:
			case eScreens.SCREEN_RESULTS:
			case eScreens.SCREEN_GATCHA:
			case eScreens.SCREEN_GIFT:
			case eScreens.SCREEN_SHARE:
				m_3DUICamera.gameObject.SetActive(true);
				break;
			default:
				m_3DUICamera.gameObject.SetActive(false);
				break;
		}
	}
}
