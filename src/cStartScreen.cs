/*
 * Main menu screen that mirrors saved settings and the coin count onto its widgets. OnEnable sets
 * the sound and battery-saving toggles from save data, tells the animator whether this entry came
 * from the splash screen and turns on the offerwall check. Update refreshes the coins, the
 * free-coins button and the replay-kit row every frame. The splash flag is recorded in
 * OnTransitionInStart, which cUserInterface.SwitchScreen calls before activating the screen, so
 * OnEnable reads the value for the current entry.
 */
using UnityEngine;
using TMPro;
using ElneRex;
using ElneRex.SaveData;
using ElneRex.Store;
using ElneRex.RemoteData;

public class cStartScreen : cScreen 
{
	public GameObject m_SoundOn;
	public GameObject m_SoundOff;
	public GameObject m_BatterySaveOn;
	public GameObject m_BatterySaveOff;
	public GameObject m_ReplayKitButton;
	public GameObject m_FreeCoinsButton;

	public TextMeshProUGUI m_Coins;
    public TextMeshProUGUI m_SoundText;
    public TextMeshProUGUI m_ReplayKitText;

	/// <summary>
	/// True when the latest transition in came from SCREEN_SPLASH; feeds the animator's FirstTime
	/// flag.
	/// </summary>
	private bool m_bFromSplash = false;

	//////// SINGLETON

	private static cStartScreen ms_Instance = null;

	public static cStartScreen GetInstance()
	{
		return ms_Instance;
	}

	void Awake()
	{
		ms_Instance = this;
	}

	void OnDestroy()
	{
		ms_Instance = null;
	}

	// Use this for initialization
	void OnEnable () 
	{
		ToggleSound(cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled());
		ToggleBatterySaving(cSaveDataComponent_Player.GetInstance().GetSaveData().GetBatterySaving());
		gameObject.GetComponent<Animator>().SetBool("FirstTime", m_bFromSplash);

		// Enable VCS for offerwall
		AdFrameworkInterface.GetInstance().EnableOfferWallVCSCheck(true);
	}
	
	// Update is called once per frame
	void Update () 
	{		
		m_Coins.text = cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoins().ToString();
		// The free-coins button is shown only while an offerwall can be shown for the frontend
		// placement.
		m_FreeCoinsButton.SetActive(AdFrameworkManager.GetInstance().CanShowOfferWall("frontend"));

		// Polled every frame, so a toggle made by cUIEvents.Start_ReplayKit, which only writes
		// save data, appears here without an explicit refresh.
		ToggleReplayKit(FatApp.GetInstance().IsReplayKitAvailable(), cSaveDataComponent_Player.GetInstance().GetSaveData().IsReplayKitEnabled());
	}

	public override void OnTransitionInStart(cUserInterface.eScreens PreviousScreen, cUserInterface.eScreens CurrentScreen)
	{
		base.OnTransitionInStart(PreviousScreen, CurrentScreen);
		// Evaluated on each entry, so returning to the menu from any other screen clears the flag.
		m_bFromSplash = PreviousScreen == cUserInterface.eScreens.SCREEN_SPLASH;
	}

	public override bool OnTransitionOutStart(cUserInterface.eScreens CurrentScreen, cUserInterface.eScreens NextScreen)
	{
		// Set before the base call so the exit animation can branch on whether the game is
		// starting; the base result is returned unchanged, and cUserInterface defers the switch to
		// its Update when that result is true.
		gameObject.GetComponent<Animator>().SetBool("ToInGame", NextScreen == cUserInterface.eScreens.SCREEN_INGAME);
		return base.OnTransitionOutStart(CurrentScreen, NextScreen);
	}

	/// <summary>
	/// Also called by cUIEvents.Start_Sound after the saved setting flips, keeping the two icons
	/// mutually exclusive.
	/// </summary>
	public void ToggleSound(bool bEnable)
	{
		if(bEnable)
		{
			m_SoundOn.SetActive(true);
			m_SoundOff.SetActive(false);
			m_SoundText.text = "SOUND ON";
		}
		else
		{
			m_SoundOn.SetActive(false);
			m_SoundOff.SetActive(true);
			m_SoundText.text = "SOUND OFF";
		}
	}
	public void ToggleBatterySaving(bool bEnable)
	{
		if(bEnable)
		{
			m_BatterySaveOn.SetActive(true);
			m_BatterySaveOff.SetActive(false);
		}
		else
		{
			m_BatterySaveOn.SetActive(false);
			m_BatterySaveOff.SetActive(true);
		}
	}
	/// <summary>
	/// When unavailable the whole button is hidden and bEnable is ignored; when available the
	/// button is shown with an ON or OFF label.
	/// </summary>
	public void ToggleReplayKit(bool bAvailable, bool bEnable)
	{
		if(bAvailable)
		{
			m_ReplayKitButton.SetActive(true);
			if(bEnable)
			{
				m_ReplayKitText.text = "ON";
			}
			else
			{
				m_ReplayKitText.text = "OFF";
			}
		}
		else
		{
			m_ReplayKitButton.SetActive(false);
		}
	}
}
