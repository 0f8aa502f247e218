using UnityEngine;
using ElneRex;
using ElneRex.FFSocial;
using ElneRex.RemoteData;
using ElneRex.SaveData;

/// <summary>
/// Drives the game's states: leaves the splash for the main menu, starts a run on a tap, keeps the
/// run's score and coins, pauses with a countdown, moves a death on to the results and handles the
/// back action. Every state change is passed to the user interface.
/// </summary>
public class cGame : cInput
{
	public bool m_ScreenshotBuild;
	public bool m_CharactersUnlocked;
	public bool m_TestGatcha;
	public int m_LowFramerate = 30;

	public float m_SplashTime = 1.0f;
	public float m_DyingTime = 2.0f;
	public float m_ResumeCountdown = 3.0f;

	public static bool m_EnableLoansAndEffects = true;
	public static bool m_bLowQuality = false;

	private static bool ms_bPaused = false;

	private eGameState m_State = eGameState.STATE_MAIN_MENU;
	private bool m_bLeftSplash = false;
	private float m_fTimer = 0.0f;
	private bool m_bCountingDown = false;

	private int m_Score;
	private int m_CoinsCollected;
	private double m_RunStartTime;
	private Texture2D m_Screenshot;

	//////// SINGLETON

	private static cGame ms_Instance = null;

	public static cGame GetInstance()
	{
		return ms_Instance;
	}

	void Awake()
	{
		base.Awake();

		ms_Instance = this;
		ms_bPaused = false;
	}

	void OnDestroy()
	{
		base.OnDestroy();

		AdFrameworkManager.GetInstance().SetRewardListener(null);
		ms_Instance = null;
	}

	void Start()
	{
		AdFrameworkManager.GetInstance().SetRewardListener(OnAdReward);
	}

	void Update()
	{
		m_fTimer += Time.deltaTime;

		if (!m_bLeftSplash)
		{
			// The splash stays up while the rest of the scene starts and the track is built.
			if (m_fTimer >= m_SplashTime)
			{
				m_bLeftSplash = true;
				Reset();
			}
			return;
		}

		switch (m_State)
		{
			case eGameState.STATE_DYING:
				// The death effect plays out before the results, which share a picture of it.
				if (m_fTimer >= m_DyingTime)
				{
					// Runs finished before the first sign-in, kept by the results screen's save.
					if (!cNativeSocial.Agent.IsLoggedIn())
					{
						cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementRunsBeforeGameCenter();
					}
					m_Screenshot = FatApp.GetInstance().TakeScreenshot();
					SetState(eGameState.STATE_DEAD);
				}
				break;

			case eGameState.STATE_PAUSED:
				if (m_bCountingDown)
				{
					float fTimeLeft = m_ResumeCountdown - m_fTimer;
					if (fTimeLeft <= 0.0f)
					{
						SetState(eGameState.STATE_PLAYING);
					}
					else
					{
						cPauseScreen.GetInstance().UpdateCountdown(fTimeLeft);
					}
				}
				break;
		}
	}

	//////// STATE

	public eGameState GetState()
	{
		return m_State;
	}

	public static bool IsPaused()
	{
		return ms_bPaused;
	}

	public void SetState(eGameState State)
	{
		eGameState PreviousState = m_State;
		m_State = State;
		m_fTimer = 0.0f;

		switch (State)
		{
			case eGameState.STATE_PAUSED:
				ms_bPaused = true;
				m_bCountingDown = false;
				cAudioManager.GetInstance().PauseIngameSounds(false);
				break;

			case eGameState.STATE_PLAYING:
				if (PreviousState == eGameState.STATE_PAUSED)
				{
					ms_bPaused = false;
					cAudioManager.GetInstance().PauseIngameSounds(true);
				}
				break;
		}

		cUserInterface.GetInstance().StateChanged(PreviousState, State);
	}

	/// <summary>
	/// A fresh world on the main menu: the selected character, a new track, the camera and pools
	/// back at the start. A remote message not yet seen is shown first.
	/// </summary>
	public void Reset()
	{
		ms_bPaused = false;
		m_bCountingDown = false;
		m_Score = 0;
		m_CoinsCollected = 0;

		cPlayerManager.GetInstance().EquipSelectedPlayer();
		cObjectManager.GetInstance().Reset();
		cSetManager.GetInstance().Reset();
		cPlayerController.GetInstance().Reset();
		cGameCamera.GetInstance().Reset();
		cAudioManager.GetInstance().ResetGame();
		cMusic.GetInstance().FadeIn();

		cRemoteDataManager RemoteData = cRemoteDataManager.GetInstance();
		if (RemoteData != null && RemoteData.HasFFMessage())
		{
			SetState(eGameState.STATE_MESSAGE);
		}
		else
		{
			SetState(eGameState.STATE_MAIN_MENU);
		}
	}

	public void HandleBackAction(bool bButton)
	{
		switch (m_State)
		{
			case eGameState.STATE_PLAYING:
				SetState(eGameState.STATE_PAUSED);
				break;

			case eGameState.STATE_PAUSED:
				// Resuming counts down on the pause screen first; the game stays paused meanwhile.
				if (!m_bCountingDown)
				{
					m_bCountingDown = true;
					m_fTimer = 0.0f;
					cPauseScreen.GetInstance().StartCountdown(m_ResumeCountdown);
				}
				break;

			case eGameState.STATE_CREDITS:
			case eGameState.STATE_CHARACTER_SELECT:
			case eGameState.STATE_MESSAGE:
				SetState(eGameState.STATE_MAIN_MENU);
				break;

			case eGameState.STATE_SPECIAL_PURCHASE:
				SetState(eGameState.STATE_CHARACTER_SELECT);
				break;

			case eGameState.STATE_GATCHA:
				if (cGatchaScreen.GetInstance().CanExit())
				{
					SetState(eGameState.STATE_DEAD);
				}
				break;

			case eGameState.STATE_GIFT:
				if (cGiftScreen.GetInstance().CanExit())
				{
					SetState(eGameState.STATE_DEAD);
				}
				break;

			case eGameState.STATE_SHARE:
				SetState(cShareScreen.ms_NextState);
				break;

			case eGameState.STATE_DEAD:
				Reset();
				break;
		}
	}

	//////// RUN

	// A tap that no button took starts a run from the main menu.
	public override void OnTapUp()
	{
		if (m_bLeftSplash && m_State == eGameState.STATE_MAIN_MENU && !cUserInterface.GetInstance().IsTransitioning())
		{
			m_RunStartTime = cUtils.GetTotalSeconds();
			m_Score = 0;
			m_CoinsCollected = 0;

			// Each run on a loaned character uses up one of its plays.
			if (cSaveDataComponent_Player.GetInstance().GetSaveData().GetLoanedCharacter() > 0)
			{
				cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementLoanedCharacterPlays();
				cSaveDataManager.GetInstance().SaveGame();
			}

			SetState(eGameState.STATE_PLAYING);
			cPlayerController.GetInstance().Play();
			cMusic.GetInstance().FadeOut();
		}
	}

	public double GetRunStartTime()
	{
		return m_RunStartTime;
	}

	/// <summary>
	/// The score is the furthest row reached, so hopping back does not lower it.
	/// </summary>
	public void SetScore(float Distance)
	{
		int Score = (int)System.Math.Round(Distance);
		if (Score > m_Score)
		{
			m_Score = Score;
			cInGameScreen.GetInstance().SetScore(m_Score);
		}
	}

	public int GetScore()
	{
		return m_Score;
	}

	public void OnCoinCollect()
	{
		++m_CoinsCollected;
	}

	public int GetCoinsCollected()
	{
		return m_CoinsCollected;
	}

	public Texture2D GetScreenshot()
	{
		return m_Screenshot;
	}

	//////// ADS

	// Coins from a rewarded video go to the results screen's count-up; the offer wall's are shown
	// in the coin reward popup.
	private void OnAdReward(string Placement, int Reward)
	{
		cSaveDataComponent_Player.GetInstance().GetSaveData().AddCoins(Reward);
		cSaveDataManager.GetInstance().SaveGame();

		if (Placement == "results")
		{
			cResultsScreen.GetInstance().OnVideoRewardFinished(Reward);
		}
		else
		{
			cUserInterface.GetInstance().ActivatePopup(cUserInterface.ePopups.POPUP_COIN_REWARD, true);
			cCoinRewardPopup.GetInstance().SetCoinReward(Reward);
		}
	}
}
