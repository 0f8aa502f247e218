// Stand-in for the ad plug-in's manager (rewarded video, offer wall, interstitial). No ad network:
// a video or offer wall "shows" at once and reports its reward through the one listener that the
// game registers; an interstitial only prints.
using System;

public class AdFrameworkManager
{
	/// <summary>
	/// Setting: the reward that a watched video or a finished offer wall pays in the non-premium
	/// currency.
	/// </summary>
	public int m_NonPremiumCurrencyReward = 25;

	private Action<string, int> m_RewardListener = null;
	private bool m_bShowing = false;

	//////// SINGLETON

	private static AdFrameworkManager ms_Instance = null;

	public static AdFrameworkManager GetInstance()
	{
		if (ms_Instance == null)
		{
			ms_Instance = new AdFrameworkManager();
		}
		return ms_Instance;
	}

	/// <summary>
	/// The game's reward handler: called with the placement ("results" for the video, "frontend"
	/// for the offer wall) and the amount earned. Null removes it.
	/// </summary>
	public void SetRewardListener(Action<string, int> Listener)
	{
		m_RewardListener = Listener;
	}

	public bool CanShowRewardedVideo(string Placement)
	{
		return true;
	}

	public bool CanShowOfferWall(string Placement)
	{
		return true;
	}

	/// <summary>
	/// True while an ad is showing: a show lasts until its reward has been reported, so by the
	/// time this reads false again the listener has run.
	/// </summary>
	public bool IsActive()
	{
		return m_bShowing;
	}

	public int GetRewardForNonPremiumCurrency(string Currency)
	{
		return m_NonPremiumCurrencyReward;
	}

	public void ShowRewardedVideo(string Placement, string Currency)
	{
		int Reward = GetRewardForNonPremiumCurrency(Currency);
		Console.WriteLine("[ad] rewarded video (" + Placement + "): " + Reward + " " + Currency);
		Show(Placement, Reward);
	}

	// (sic) the plug-in's spelling, as the game calls it
	public void ShowOfferWal(string Placement)
	{
		// The offer wall pays in the game's non-premium currency.
		int Reward = GetRewardForNonPremiumCurrency("coins");
		Console.WriteLine("[ad] offer wall (" + Placement + "): " + Reward + " coins");
		Show(Placement, Reward);
	}

	public void ShowInterstitial(string Placement)
	{
		Console.WriteLine("[ad] interstitial (" + Placement + ")");
	}

	// The ad opens, pays and closes at once.
	private void Show(string Placement, int Reward)
	{
		m_bShowing = true;
		if (m_RewardListener != null)
		{
			m_RewardListener(Placement, Reward);
		}
		m_bShowing = false;
	}
}
