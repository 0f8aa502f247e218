/*
 * Button callbacks for the menu screens, grouped by screen prefix such as Start_, Characters_,
 * Results_, Gatcha_ and Gift_. Each handler first goes through OnButtonPress, which cancels the
 * pending game tap and blocks the action while cUserInterface is between screens. The handler then
 * either changes the game state through cGame, which cUserInterface.StateChanged maps to a screen,
 * or forwards to the relevant screen singleton. Settings handlers flip a save-data flag, update
 * the start screen or engine setting that mirrors it, and save at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using ElneRex.FFSocial;
using ElneRex.SaveData;
using ElneRex.Store;
using ElneRex;
using TMPro;

public class cUIEvents : MonoBehaviour 
{
	public GameObject m_OptionalObject;

    /// <summary>
    /// OnCancelTap runs even when the press is then rejected; the result is false only while a
    /// screen transition is pending, and true when no cUserInterface exists.
    /// </summary>
    private bool OnButtonPress()
    {
        cInputManager.GetInstance().OnCancelTap();
        cUserInterface UI = cUserInterface.GetInstance();
        if(UI != null)
        {
            return !UI.IsTransitioning();
        }

        return true;
    }

	public void Start_Settings()
	{
        // Does nothing when m_OptionalObject is unset; otherwise fires its animator's Toggle
        // trigger.
        if(OnButtonPress() && m_OptionalObject != null)
        {
        	m_OptionalObject.GetComponent<Animator>().SetTrigger("Toggle");
        }
	}

	public void Start_FreeCoins()
	{
		// Skipped while AdFrameworkManager reports itself active, so a second offerwall is not
		// requested on top of a running one.
		if(OnButtonPress() && !AdFrameworkManager.GetInstance().IsActive())
		{
			AdFrameworkManager.GetInstance().ShowOfferWal("frontend");
		}
	}

	public void Start_CharacterSelect()
	{
        if(OnButtonPress())
        {
			cGame.GetInstance().SetState(eGameState.STATE_CHARACTER_SELECT);
        }
	}

	public void Start_RestorePurchases()
	{
		if(OnButtonPress())
		{
            cRestorePurchases Restore = cRestorePurchases.GetInstance();
            if (Restore != null)
            {
                Restore.StartResorePurchases();
            }
		}
	}

	public void Start_Credits()
	{
		if(OnButtonPress())
		{
			cGame.GetInstance().SetState(eGameState.STATE_CREDITS);
		}
	}

	public void Start_Sound()
	{
		if(OnButtonPress())
		{
			// The flag is flipped first, and the new value is then read back for the start screen,
			// the audio manager and the save.
			cSaveDataComponent_Player.GetInstance().GetSaveData().SetSoundEnabled(!cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled());
			cStartScreen.GetInstance().ToggleSound(cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled());
			cAudioManager.GetInstance().ToggleSounds(cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled());
			cSaveDataManager.GetInstance().SaveGame();
		}
	}
	
	public void Start_BatterySaving()
	{
		if(OnButtonPress())
		{
			cSaveDataComponent_Player.GetInstance().GetSaveData().SetBatterySaving(!cSaveDataComponent_Player.GetInstance().GetSaveData().GetBatterySaving());
			cStartScreen.GetInstance().ToggleBatterySaving(cSaveDataComponent_Player.GetInstance().GetSaveData().GetBatterySaving());
			if(cSaveDataComponent_Player.GetInstance().GetSaveData().GetBatterySaving())
			{
				// Battery saving caps the frame rate at cGame.m_LowFramerate; turning it off
				// restores 60.
				Application.targetFrameRate = cGame.GetInstance().m_LowFramerate;
			}
			else
			{
				Application.targetFrameRate = 60;
			}
			cSaveDataManager.GetInstance().SaveGame();
		}
	}

	public void Start_ReplayKit()
	{
		if(OnButtonPress())
		{
			// Only the saved flag changes here; cStartScreen.Update picks up the new value on its
			// next frame.
			cSaveDataComponent_Player.GetInstance().GetSaveData().SetReplayKitEnabled(!cSaveDataComponent_Player.GetInstance().GetSaveData().IsReplayKitEnabled());
			cSaveDataManager.GetInstance().SaveGame();
		}
	}

	public void Characters_Buy()
	{
		if(OnButtonPress())
		{
			// Set before the unlock call so cShareScreen.ms_NextState already holds character
			// select when the purchase is processed.
			cShareScreen.ms_NextState = eGameState.STATE_CHARACTER_SELECT;
			cCharacterSelectScreen.GetInstance().UnlockedCharacter();
		}
	}

	public void Characters_Equip()
	{
		if(OnButtonPress())
		{
			cCharacterSelectScreen.GetInstance().SelectCharacter();
   			// Selecting and then calling cGame.Reset is the same pattern used by Gatcha_PostPlay
   			// and Share_Play.
   			cGame.GetInstance().Reset();
		}
	}

	public void Characters_SpecialPurchase()
	{
		if(OnButtonPress())
		{
			cCharacterSelectScreen.GetInstance().SpecialPurchaseCharacter();
		}
	}

	public void Characters_Left()
	{
		if(OnButtonPress())
		{
			cCharacterSelectScreen.GetInstance().Scroll(true);
		}
	}

	public void Characters_Right()
	{
		if(OnButtonPress())
		{
			cCharacterSelectScreen.GetInstance().Scroll(false);
		}
	}

	public void SpecialPurchase_Buy()
	{
		if(OnButtonPress())
		{
			// Same ordering as Characters_Buy, but the purchase goes through the special purchase
			// screen's stored player.
			cShareScreen.ms_NextState = eGameState.STATE_CHARACTER_SELECT;
			cSpecialPurchaseScreen.GetInstance().UnlockedCharacter();
		}
	}

	public void Results_Share()
	{
		// Blocked while the results screen reports a video reward showing; the same guard applies
		// to Leaderboards and Achievements.
		if(OnButtonPress() && !cResultsScreen.GetInstance().IsVideoRewardShowing())
		{
			FatApp.GetInstance().ShowShareSheet("I scored " + cGame.GetInstance().GetScore() + " in #BlockyRaider!", cGame.GetInstance().GetScreenshot(), cUtils.GetGameURL());
			cAnalyticsManager.GetInstance().SocialInteraction("Results");
			cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementShares();
		}
	}

	public void Results_Leaderboards()
	{
		if(OnButtonPress() && !cResultsScreen.GetInstance().IsVideoRewardShowing())
		{
			cNativeSocial.Agent.ShowLeaderboard();
		}
	}

	public void Results_VideoAd()
	{
		if(OnButtonPress())
		{
			// The results screen is told before the ad is requested, and the watch is recorded and
			// saved at request time rather than on completion.
			cResultsScreen.GetInstance().OnVideoRewardStart();
			AdFrameworkManager.GetInstance().ShowRewardedVideo("results", "coins");
			cSaveDataComponent_Player.GetInstance().GetSaveData().WatchedVideoAd();
			cSaveDataManager.GetInstance().SaveGame();
		}
	}

	public void Results_FreeGift()
	{
		if(OnButtonPress())
		{
			cGame.GetInstance().SetState(eGameState.STATE_GIFT);
		}
	}
	
	public void Results_Gatcha()
	{
		if(OnButtonPress())
		{
			cGame.GetInstance().SetState(eGameState.STATE_GATCHA);
		}
	}

	public void Results_Rate()
	{
		if(OnButtonPress())
		{
			ElneRex.cRateMeManager.GetInstance().PlayerResponse_DoRateMe();
			cAnalyticsManager.GetInstance().RateMe("Button Pressed");
		}
	}

	public void Results_Achievements()
	{
		if(OnButtonPress() && !cResultsScreen.GetInstance().IsVideoRewardShowing())
		{
			cNativeSocial.Agent.ShowAchievements();
		}
	}

	public void Results_SuggestedPurchase()
	{
		if(OnButtonPress())
		{
			cResultsScreen Results = cResultsScreen.GetInstance();
			if(Results != null)
			{
				Results.PurchaseSuggestedPlayer();
			}
		}
	}

	public void Results_LoanPurchase()
	{
		if(OnButtonPress())
		{
			cLoanPurchase LoanPurchase = cLoanPurchase.GetInstance();
			if(LoanPurchase != null)
			{
				LoanPurchase.ButtonAction();
			}
		}
	}

	/// <summary>
	/// Index comes from the button's bound argument and is passed through unchanged.
	/// </summary>
	public void Results_LoanCharacter(int Index)
	{
		if(OnButtonPress())
		{
			cLoanCharacters LoanChars = cLoanCharacters.GetInstance();
			if(LoanChars != null)
			{
				LoanChars.ButtonAction(Index);
			}
		}
	}

	public void Gatcha_Buy()
	{
		if(OnButtonPress())
		{
			// Gatcha_PostBuy runs the same Play call, so buying again from the post-result view
			// behaves like the first purchase.
			cGatchaScreen.GetInstance().Play();
		}
	}

	public void Gatcha_PostPlay()
	{
		if(OnButtonPress())
		{
			cGatchaScreen.GetInstance().SelectCharacter();
			cGame.GetInstance().Reset();
		}
	}

	public void Gatcha_PostShare()
	{
		if(OnButtonPress())
		{
			FatApp.GetInstance().ShowShareSheet("I won " + cGatchaScreen.GetInstance().GetPlayer().m_PlayerName + " in #BlockyRaider!", cGatchaScreen.GetInstance().GetScreenshot(), cUtils.GetGameURL());
			cAnalyticsManager.GetInstance().SocialInteraction("Gatcha");
			cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementShares();
		}
	}

	public void Gatcha_PostBuy()
	{
		if(OnButtonPress())
		{
			cGatchaScreen.GetInstance().Play();
		}
	}

	public void Gift_Buy()
	{
		if(OnButtonPress())
		{
			cGiftScreen.GetInstance().Play();
		}
	}

	public void Gift_Continue()
	{
		if(OnButtonPress())
		{
			// STATE_DEAD maps to SCREEN_RESULTS in cUserInterface.StateChanged, so continuing from
			// the gift returns to the results screen.
			cGame.GetInstance().SetState(eGameState.STATE_DEAD);
		}
	}

	public void Share_Share()
	{
		if(OnButtonPress())
		{
			FatApp.GetInstance().ShowShareSheet("I just unlocked " + cShareScreen.GetInstance().GetPlayer().m_PlayerName + " in #BlockyRaider!", cShareScreen.GetInstance().GetScreenshot(), cUtils.GetGameURL());
			cAnalyticsManager.GetInstance().SocialInteraction("Character");
			cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementShares();
		}
	}

	public void Share_Play()
	{
		if(OnButtonPress())
		{
			cShareScreen.GetInstance().SelectCharacter();
			cGame.GetInstance().Reset();
		}
	}

	public void Message_Yes()
	{
		if(OnButtonPress())
		{
			// The URL is opened first, then the game goes back to the main menu.
			Application.OpenURL(cMessageScreen.GetInstance().GetURL());
			cGame.GetInstance().SetState(eGameState.STATE_MAIN_MENU);
		}
	}

    public void Back_Action()
    {
        if(OnButtonPress())
        {
            // Passes true to cGame.HandleBackAction.
            cGame.GetInstance().HandleBackAction(true);
        }
    }
}
