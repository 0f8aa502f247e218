/*
 * Turns gameplay, store and social events into named analytics events and passes them to the
 * AnalyticsInterface in m_Interface, with details given as alternating key and value strings.
 * Awake stores this component as the static instance that GetInstance returns. Start subscribes
 * handlers to Soomla StoreEvents, cFatStoreManager and the social managers, and OnDestroy removes
 * the same handlers and clears the instance. Most events add a "Time" bucket from
 * GetTimePlayedCategory. The two LogEvent overloads choose the route: without a number, events go
 * to m_Interface.LogEvent; with one, they go to both LogEventFlurry and LogEventCountly.
 */
using System.Collections.Generic;

using UnityEngine;
using ElneRex.FFSocial;
using ElneRex.Store;

using Soomla.Store;

public class cAnalyticsManager : MonoBehaviour 
{
	public AnalyticsInterface m_Interface;

	int m_NotEnoughCurrencyStartingCash = 0;
	string m_NotEnoughCurrencyPurchaseType = string.Empty;


	/// <summary>
	/// Set in Awake and reset to null in OnDestroy, so GetInstance returns null before Awake and
	/// after destruction; if several components exist, the last one to run Awake is kept.
	/// </summary>
	static cAnalyticsManager ms_Instance = null;
    public static cAnalyticsManager GetInstance()
    {
		return ms_Instance;
    }

	void Awake()
	{
		ms_Instance = this;
		FTUEFlow ("First Init");
	}

	/// <summary>
	/// Removes exactly the handlers that Start added, because the static events would otherwise
	/// keep calling into this destroyed component.
	/// </summary>
	void OnDestroy()
	{
		ms_Instance = null;

		cFacebookManager.OnShareStorySuccess -= OnShareSuccess;
		cFacebookManager.OnFBFirstEverLoginSuccess -= LogInFirstTimeFacebook;
        cNativeSocialManager.OnFirstEverAuthenticatedSuccess -= LogInfirstTimeGameCenter;


        StoreEvents.OnMarketPurchase -= onMarketPurchase;
		StoreEvents.OnItemPurchased 			-= onItemPurchased;
		cFatStoreManager.OnGiveCurrencyForFree 	-= GiveCurrencyForFree;
		cFatStoreManager.OnGiveItemForFree 		-= GiveItemForFree;
		StoreEvents.OnMarketPurchaseStarted 	-= onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchaseCancelled 	-= onMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedStoreError 		-= onUnexpectedStoreError;
	}


	/// <summary>
	/// Each handler is added once here and removed in OnDestroy; adding one twice would log each of
	/// its events twice.
	/// </summary>
	void Start () 
	{

        cFacebookManager.OnShareStorySuccess += OnShareSuccess;
		cFacebookManager.OnFBFirstEverLoginSuccess += LogInFirstTimeFacebook;
        cNativeSocialManager.OnFirstEverAuthenticatedSuccess += LogInfirstTimeGameCenter;
        
        
        StoreEvents.OnMarketPurchase 			+= onMarketPurchase;
		StoreEvents.OnItemPurchased 			+= onItemPurchased;
		cFatStoreManager.OnGiveCurrencyForFree 	+= GiveCurrencyForFree;
		cFatStoreManager.OnGiveItemForFree 		+= GiveItemForFree;
		StoreEvents.OnMarketPurchaseStarted 	+= onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchaseCancelled 	+= onMarketPurchaseCancelled;
		StoreEvents.OnUnexpectedStoreError 		+= onUnexpectedStoreError;

	}


	public void TriggerLogEvent(int eventID, int param)
	{
	}

	public void onMarketPurchaseStarted(PurchasableVirtualItem pvi)
	{
		this.LogEvent ("Soomla Validation", "Type", "STARTED", "STARTED", pvi.ItemId);
	}

	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi)
	{
		this.LogEvent ("Soomla Validation", "Type", "CANCELLED", "CANCELLED", pvi.ItemId);
	}

	/// <summary>
	/// Codes without their own case share the default branch with S_VERIFICATION_UNEXPECTED_ERROR
	/// and log "ITUNES GENERAL" with "Error"; only S_VERIFICATION_FAIL puts the numeric code in the
	/// event.
	/// </summary>
	public void onUnexpectedStoreError(int errorCode) {
		switch (errorCode) {		
		case (int)SoomlaErrorCodes.S_VERIFICATION_UNEXPECTED_ERROR:
		default:
			this.LogEvent ("Soomla Validation", "Type", "ITUNES GENERAL", "ITUNES GENERAL", "Error");
			break;
		case (int)SoomlaErrorCodes.S_VERIFICATION_NETWORK_ERROR:
			this.LogEvent ("Soomla Validation", "Type", "VERIFICATION CONNECTION", "VERIFICATION CONNECTION", "Allowed");
			break;
		case (int)SoomlaErrorCodes.S_VERIFICATION_FAIL:
			this.LogEvent ("Soomla Validation", "Type", "VERIFICATION ERROR", "VERIFICATION ERROR", errorCode.ToString());
			break;
		case (int)SoomlaErrorCodes.S_ITUNES_GENERAL:
			this.LogEvent ("Soomla Validation", "Type", "ITUNES GENERAL", "ITUNES GENERAL", "Account or Connection Issue");
			break;
		}
	}

	/// <summary>
	/// The type label is the item id, replaced by the upgraded good's id for an UpgradeVG, then by
	/// that good's category name if it has one. For example, upgrade "speed_2" of good "speed" in
	/// category "Boosts" gives "Boosts - speed_2". With bSilent set, the label is built but nothing
	/// is logged.
	/// </summary>
	public void GiveItemForFree(string soomlaID, string why, bool bSilent = false)
	{
		PurchasableVirtualItem pvi = (PurchasableVirtualItem)StoreInfo.GetItemByItemId(soomlaID);
		string itemType = soomlaID;

		if(pvi.GetType() == typeof(UpgradeVG))
			itemType = ((UpgradeVG)pvi).GoodItemId;

		VirtualCategory category = StoreInfo.GetCategoryForVirtualGood(itemType);
		if (category != null)
			itemType = category.Name;
		
		string eventName = itemType + " - " + soomlaID;
		
		if(!bSilent)
			this.LogEvent ("Free IG Item", "Type", why, why, eventName);
	}

	/// <summary>
	/// Uses the overload with a number, so the amount reaches LogEventCountly as the sum.
	/// </summary>
	public void RecievedCurrency(string currencyId, int amount, string why)
	{
		
		string eventName = "Recieved IGC - " + currencyId;
		this.LogEvent(eventName, amount, "Type", why);	
	}

	/// <summary>
	/// A free grant produces two events with the same amount: a "Free IGC" event and then a
	/// "Recieved IGC" event.
	/// </summary>
	public void GiveCurrencyForFree(string currencyId, int amount, string why)
	{
		string eventName = "Free IGC - " + currencyId;

		this.LogEvent (eventName, amount, "Type", why);

		RecievedCurrency (currencyId, amount, why);
	}
    
	/// <summary>
	/// Logs the completed validation first. For a currency pack, the label becomes the currency id
	/// and price becomes the amount of currency granted, which is also logged as received. For
	/// example, a pack of 500 "coins" logs "Recieved IGC - coins" with 500 and "In-App Purchase"
	/// with sum 500. Any other item is logged as "Other" with sum 0.
	/// </summary>
	public void onMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> dict) {

		this.LogEvent ("Soomla Validation", "Type", "COMPLETED", "COMPLETED", pvi.ItemId);

		string eventName = "Other";
		string itemName = pvi.ItemId;
		int price = 0;

		if (pvi.GetType() == typeof(VirtualCurrencyPack)) {
			eventName = ((VirtualCurrencyPack)pvi).CurrencyItemId;
			price = ((VirtualCurrencyPack)pvi).CurrencyAmount;	
			
			RecievedCurrency(eventName, price, "In-App Purchase");
		}
			
		// The second key is the currency id or "Other", and its value is the purchased item id.
		this.LogEvent ("In-App Purchase", (double)price,  
		               "Type", 	eventName,	
		               eventName,		itemName,
		               "Time", GetTimePlayedCategory());
	}
	
	/// <summary>
	/// Only purchases paid with a virtual item are logged here, so items bought through the market
	/// do not reach this branch. The type label is resolved in the same way as in GiveItemForFree.
	/// </summary>
	public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
	{
		if (pvi.PurchaseType is PurchaseWithVirtualItem) {
			
			string itemType = pvi.ItemId;

			if(pvi is UpgradeVG) 
				itemType = ((UpgradeVG)pvi).GoodItemId;

			VirtualCategory category = StoreInfo.GetCategoryForVirtualGood(itemType);
			if(category != null)
				itemType = category.Name;

			// The price is the amount of the paying item, so the sum is in that currency and not
			// in money.
			int price = ((PurchaseWithVirtualItem)pvi.PurchaseType).Amount;
			string currencyName = ((PurchaseWithVirtualItem)pvi.PurchaseType).TargetItemId;

			string eventName = "Virtual Purchase - " + currencyName;
			
			this.LogEvent(eventName , (double)price, "Type", itemType, 
			               itemType , pvi.ItemId, 
			               "Time", GetTimePlayedCategory());	
			
			
			// Also logs a "Spent IGC" event, so one virtual purchase gives two events.
			LogSpentMoneyEvent (currencyName, price, itemType);
			
		}
	}
	
	public void LogSpentMoneyEvent(string currencyName, int amount, string reason)
	{
		string eventName = "Spent IGC - " + currencyName;
		this.LogEvent(eventName, amount, "Type", reason);
	}
	
	void LogInFirstTimeFacebook()
	{
		OnLogInSocialFirstTime ("Facebook");
	}
	
	void LogInfirstTimeGameCenter()
    {
		OnLogInSocialFirstTime (cNativeSocial.Agent.SocialName);
    }

	/// <summary>
	/// Both the Facebook and the native social first logins arrive here; the run count comes from
	/// the player's save data.
	/// </summary>
	void OnLogInSocialFirstTime(string socialName)
	{
		LogEvent ("Social", "Type", socialName, 
		          "Runs Completed", cSaveDataComponent_Player.GetInstance().GetSaveData().GetRunsBeforeGameCenter().ToString(),
		          "Time", GetTimePlayedCategory());	
	}
	
	void OnShareSuccess()
	{
		LogEvent("Social", "Facebook Interaction", "Share", "Time", GetTimePlayedCategory());
	}

	public void LevelProgression(int level)
	{
		LogEvent("Progression", "Level", level.ToString(), "Time", GetTimePlayedCategory());
	}

	public void Results()
	{
        
	}
    
    public void RealCurrencyPurchase(string packID)
    {
		LogEvent("In-App Purchase", 
		         "Type", "Coins",
		         "Coins", packID, 
		         "Time", GetTimePlayedCategory());
    }

	public void InGameCurrencyPurchase(string purchasableType, string information)
    {
		LogEvent("Virtual Purchase - Coins",
		         "Type", purchasableType, 
		         purchasableType, information);
    }

	public void InGameCurrencyFree(string reason)
	{
		LogEvent("Free IGC - Coins", "Type", reason);
	}

	/// <summary>
	/// The purchased flag chooses the key, "Purchased" or "Ignored", and the value is "itemType -
	/// itemName".
	/// </summary>
	public void SuggestedPurchaseTracking(bool purchased, string itemType, string itemName)
	{
		string successString = "Purchased";
		if (!purchased)
			successString = "Ignored";
		
		LogEvent("Suggested Purchase",
		         "Type", itemType, 
		         successString, itemType + " - " + itemName,
		         "Time", GetTimePlayedCategory());
    }
    
    /// <summary>
    /// Same shape as SuggestedPurchaseTracking, with the loan play count added as "Plays".
    /// </summary>
    public void LoanPurchaseTracking(bool purchased, string itemType, string itemName, int LoanPlays)
    {
        string successString = "Purchased";
        if (!purchased)
            successString = "Ignored";
        
        LogEvent("Loan Purchase",
            "Type", itemType,
            successString, itemType + " - " + itemName,
            "Plays", LoanPlays.ToString(),
            "Time", GetTimePlayedCategory());
    }

	public void QueueNotEnoughCurrency()
    {
    }

	public void NotEnoughCurrency()
    {
    }

	public void CustomSuggestedPurchasePopup(bool purchased, string popupName)
	{
		string successString = "Purchased";
		if (!purchased)
			successString = "Ignored";
		
		LogEvent("Custom Purchase Popup",
		         "Type", popupName, 
		         successString, popupName,
		         "Time", GetTimePlayedCategory());
    }

    public void RateMe(string result)
    {
        LogEvent("Rate Me",
                 "Action", result);
    }

	/// <summary>
	/// The currency awarded is sent as the sum, and the type is always "Facebook".
	/// </summary>
	public void SocialLogin(double currencyAwarded)
	{
		LogEvent ("Social Login", currencyAwarded, "Type", "Facebook", "Time", GetTimePlayedCategory());
	}
	
	public void SocialInteraction(string interactionType, double currencyAwarded)
	{
		LogEvent ("Social Interaction", currencyAwarded, "Facebook Interaction", interactionType, "Time", GetTimePlayedCategory());
	}

	public void FTUEFlow(string stageName)
	{
	}

	/// <summary>
	/// GiftValue is sent as the sum, while gift id and range are sent as strings.
	/// </summary>
	public void FreeGift(int GiftID, int GiftRange, int GiftValue)
	{
		LogEvent ("Free Gift", 
		          GiftValue,
		          "Gift Number", GiftID.ToString(), 
		          "Prize List", GiftRange.ToString(), 
		          "Time", GetTimePlayedCategory ());
	}

	public void ReceivedCoins(int Coins, string reason)
	{
		LogEvent("Received IGC - Coins", Coins, 
		         "Type", reason);
	}
	
	/// <summary>
	/// Shares its event name with InGameCurrencyPurchase, but sends the coin amount as a sum.
	/// </summary>
	public void SpentCoins(int Coins, string reason)
	{
		LogEvent("Virtual Purchase - Coins", Coins, 
		         "Type", reason);
	}

	/// <summary>
	/// Logs the coin spend first and then the gatcha event; the two branches differ only in the
	/// "Already Owned" value.
	/// </summary>
	public void UsedGatcha(int Coins, string character, bool bAlreadyOwned)
	{
		SpentCoins (Coins, "Gatcha");

		if (bAlreadyOwned) {
			LogEvent ("Gatcha", Coins,
			          "Type", "Character",
			          "Character", character,
			          "Already Owned", "Yes",
			          "Time", GetTimePlayedCategory ());
		} else {
			LogEvent ("Gatcha", Coins,
			          "Type", "Character", 
			          "Character", character,
			          "Already Owned", "No", 
			          "Time", GetTimePlayedCategory ());
		}
	}

	public void CharacterUnlocked(bool bPurchased, string character)
	{
		if (bPurchased) {
			LogEvent ("Characters", 
			          "Type", "Purchased", 
			          "Purchased", character,
			          "Time", GetTimePlayedCategory ());
		} else {
			LogEvent ("Characters", 
			          "Type", "Unlocked", 
			          "Unlocked", character, 
			          "Time", GetTimePlayedCategory ());
		}
	}

	public void SocialInteraction(string type)
	{
		LogEvent("Social", "Native Share", type, 
		         "Time", GetTimePlayedCategory ());
	}
    
	/// <summary>
	/// Runs with a score of 0 or less log nothing. Score and run length are bucketed before
	/// sending, and the cast to int drops any fractional seconds of RunTime.
	/// </summary>
	public void PlayerDied(string character, int Score, bool bSocialUsed, bool bAudio, string DeathType, string Set, int CoinsCollected, double RunTime)
	{
		if (Score > 0) {
			string social = "None";
			string audio = "Off";
			
			if (bSocialUsed)
				social = "GC";
			
			if (bAudio)
				audio = "On";

			LogEvent ("Results", CoinsCollected,
			          "Character Used", character, 
			          "Score", CategorizeScore (Score),
			          "Social Used", social, 
			          "Audio", audio, 
			          "Death Type", DeathType, 
			          "Set Number", Set,
			          "Coins", CoinsCollected.ToString(),
			          "Run Length", CategorizeRunTime((int)RunTime));		
		}
	}

	/// <summary>
	/// The thresholds are in seconds, and the result is the label at the first threshold greater
	/// than the time played. For example, 250 s is not below 240 but is below 300, which gives
	/// index 6 and "4-5 mins". There are 24 labels for 23 thresholds, so 259200 s or more falls
	/// through to "3+ days".
	/// </summary>
	public string GetTimePlayedCategory()
	{
		double TimeSince = cUtils.GetTimeSinceFirstRun ();

		double[] categorizer = {15, 30, 60, // player might not even see the game, extremely likely a bounce.
			120, 180, 240, 300, 600, 900, 1200, 1800, 2700, 3600, // we'll break it up per minute
			7200, 14400, 21600, 28800, 36000, 54000, 72000, 86400, // keep it in hours
			172800, 259200}; // start reporting days


		string[] results = { "< 15 seconds", "15-30 seconds", "30-60 seconds",
			"1-2 mins", "2-3 mins", "3-4 mins", "4-5 mins", "5-10 mins", "10-15 mins", "15-20 mins", "20-30 mins", "30-45 mins", "45-60 mins", 
			"1-2 hours", "2-4 hours", "4-6 hours", "6-8 hours", "8-10 hours", "10-15 hours", "15-20 hours", "20-24 hours", 
			"1-2 days", "2-3 days", "3+ days"
		};

		for (int i = 0; i < categorizer.Length; ++i) {
			if (TimeSince < categorizer [i])
				return results [i];
		}

		return results [results.Length - 1];
	}

	/// <summary>
	/// Splits the time into whole minutes and leftover seconds, then rounds the seconds down to
	/// tens. For example, 95 s gives 1 minute and 35 s, which becomes "1 min 30-40 seconds"; 42 s
	/// gives "40-50 seconds", and 130 s gives "2 mins+".
	/// </summary>
	string CategorizeRunTime(int Seconds)
	{
		int Minutes = Seconds / 60;
		Seconds -= Minutes * 60;

		Seconds /= 10;
		Seconds *= 10;

		if (Minutes >= 2)
			return "2 mins+";
		else if (Minutes >= 1)
			return "1 min " + Seconds.ToString () + "-" + (Seconds + 10).ToString () + " seconds";
		else
			return Seconds.ToString () + "-" + (Seconds + 10).ToString () + " seconds";
	}

	/// <summary>
	/// Integer division rounds the score down to a multiple of ten, so 1234 gives "1230-1240" and 7
	/// gives "0-10".
	/// </summary>
	string CategorizeScore(int Score)
	{
		Score /= 10;
		Score *= 10;
		return Score.ToString () + "-" + (Score + 10).ToString ();
	}
	
	/// <summary>
	/// Events without a number go only to m_Interface.LogEvent.
	/// </summary>
	void LogEvent(string eventName, params string[] args)
	{
		m_Interface.LogEvent (eventName, args);
	}

	/// <summary>
	/// Events with a number go to both interfaces. LogEventFlurry does not receive the number,
	/// while LogEventCountly gets a count of 1 and the number as the sum.
	/// </summary>
	void LogEvent(string eventName, double sum, params string[] args)
	{
		m_Interface.LogEventFlurry (eventName, args);
		m_Interface.LogEventCountly (eventName, 1, sum, args);
	}

	/// <summary>
	/// This wrapper and the ones below pass their arguments unchanged to the m_Interface method of
	/// the same name.
	/// </summary>
	void LogEventBegin(string eventName, params string[] args)
	{
		m_Interface.LogEventBegin (eventName, args);
	}
	
	void LogEventEnd(string eventName, params string[] args)
	{
		m_Interface.LogEventEnd (eventName, args);
	}

	void LogEventFlurry(string eventName, params string[] args)
	{
		m_Interface.LogEventFlurry (eventName, args);
	}
	
	void LogEventFlurryBegin(string eventName, params string[] args)
	{
		m_Interface.LogEventFlurryBegin (eventName, args);
	}
	void LogEventFlurryEnd(string eventName, params string[] args)
	{
		m_Interface.LogEventFlurryEnd (eventName, args);
	}

	void LogEventCountly(string eventName, int count, double sum, params string[] args)
	{
		m_Interface.LogEventCountly (eventName, count, sum, args);
	}
}
