/*
 * Holds the player's persistent settings and statistics in a serializable cSaveDataPlayer, exposed
 * through one component that survives scene loads. Awake keeps the first instance, creates default
 * data and subscribes to store purchase events; any later duplicate destroys itself. The
 * overridden save hooks delegate to the data object: AfterLoad stamps the first-run time, applies
 * the frame-rate setting and tracks a bundle-version hash, and BeforeDelete restores defaults.
 * Setters only change fields in memory; data is persisted by calls to the save manager, such as
 * the one in AfterLoad.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElneRex.SaveData;
using ElneRex.RemoteData;
using Soomla.Store;

public class cSaveDataComponent_Player : cSaveDataComponent
{
	[Serializable]
	public class cSaveDataPlayer : cSaveDataComponent.cSaveData 
	{
		[SerializeField]
		private bool		m_SoundEnabled = true;

		private int			m_SelectedCharacter;
		private int			m_NextFreeGift;
		private int			m_UncollectedGift;
		private double		m_TimeOfGiftCollection;
		private bool		m_BatterySaving;
		private int			m_Coins;
		private double		m_TimeOfGameFirstRun;
		private int			m_UncollectedGiftValue;
		private int			m_RunsBeforeGameCenter;
		private int			m_FFMessageVersion;
		private bool		m_bSetFFMessageVersion;
		private bool		m_bPlayedTutorial;
		private bool		m_bWatchedVideoAd;
		private int			m_LoanedCharacter;
		private int			m_LoanedCharacterPlays;
		private int			m_CoinsCollected;
		private int			m_PotogoldCollected;
		private int			m_Shares;
		private int			m_BridgeHazardsPassed;
		private int			m_FireballDeaths;
		private int			m_WaterDeaths;
		private int			m_BladeDeaths;
		/// <summary>
		/// These death counters are not cleared by ResetToDefault.
		/// </summary>
		private int			m_TrainDeaths;
		private bool		m_bReplayKit;
		private bool		m_bEquippedCharacter_HW15;
		private bool		m_bAutoEquippedCharacter_Halloween15;
		private bool		m_bAutoEquippedCharacter_Christmas15;

		/// <summary>
		/// Starts from the same values ResetToDefault gives, so new data and reset data match.
		/// </summary>
		public cSaveDataPlayer()
		{
			this.ResetToDefault();
		}
		/// <summary>
		/// A selected character of 0 means ID 0, and clearing both auto-equip flags sends
		/// EquipSelectedPlayer back through its default-character branch.
		/// </summary>
		public void ResetToDefault()
		{
			m_SoundEnabled = true;
			m_SelectedCharacter = 0;
			m_TimeOfGiftCollection = 0;
			m_TimeOfGameFirstRun = 0;
			m_NextFreeGift = 0;
			m_UncollectedGift = 0;
			m_UncollectedGiftValue = 0;
			m_BatterySaving = false;
			m_Coins = 0;
			m_RunsBeforeGameCenter = 0;
			m_FFMessageVersion = 0;
			m_bSetFFMessageVersion = false;
			m_bPlayedTutorial = false;
			m_bWatchedVideoAd = false;
			m_LoanedCharacter = 0;
			m_LoanedCharacterPlays = 0;
			m_CoinsCollected = 0;
			m_PotogoldCollected = 0;
			m_Shares = 0;
			m_BridgeHazardsPassed = 0;
			m_bReplayKit = false;
			m_bEquippedCharacter_HW15 = false;
			m_bAutoEquippedCharacter_Halloween15 = false;
			m_bAutoEquippedCharacter_Christmas15 = false;
		}
		public void AfterLoad()
		{
			// A zero gift time marks data that was never stamped. Gift time and first-run time get
			// the same current value, and the result is saved at once.
			if (m_TimeOfGiftCollection == 0) {
				m_TimeOfGiftCollection = cUtils.GetTotalSeconds();
				m_TimeOfGameFirstRun = m_TimeOfGiftCollection;
				cSaveDataManager.GetInstance().SaveGame();
			}
			// Battery saving caps the frame rate at the game's low setting; otherwise the cap is
			// 60.
			if (m_BatterySaving) {
				Application.targetFrameRate = cGame.GetInstance().m_LowFramerate;
			} else {
				Application.targetFrameRate = 60;
			}
			// When the flag is set, the current bundle-version hash is stored; otherwise a
			// mismatched hash only sets the flag. For example, a stored 0 with hash H sets the
			// flag on this load, and H is stored on the next load.
			if (m_bSetFFMessageVersion) {
				m_FFMessageVersion = ElneRex.FatApp.GetInstance().GetBundleVersion().GetHashCode();
			} else if (ElneRex.FatApp.GetInstance().GetBundleVersion().GetHashCode() != m_FFMessageVersion) {
				m_bSetFFMessageVersion = true;
			}
		}
		public bool GetSoundEnabled()
		{
			return m_SoundEnabled;
		}
		public void SetSoundEnabled(bool enabled)
		{
			m_SoundEnabled = enabled;
		}
		/// <summary>
		/// Reports the stored flag for the Halloween and Christmas entries; AUTO_EQUIP_NONE, the
		/// default, returns true.
		/// </summary>
		public bool HasAutoEquippedCharacter(eAutoEquipCharacters Character = eAutoEquipCharacters.AUTO_EQUIP_NONE)
		{
			switch (Character) {
			case eAutoEquipCharacters.AUTO_EQUIP_HOLLOWEEN_15:
				return m_bAutoEquippedCharacter_Halloween15;
			case eAutoEquipCharacters.AUTO_EQUIP_CHRISTMAS_15:
				return m_bAutoEquippedCharacter_Christmas15;
			}
			return true;
		}
		public int GetSelectedCharacter()
		{
			return m_SelectedCharacter;
		}
		/// <summary>
		/// Every call, even one with the current value, ends any loan and marks both seasonal
		/// auto-equips as done.
		/// </summary>
		public void SetSelectedCharacter(int Character)
		{
			if (m_SelectedCharacter != Character) {
				m_SelectedCharacter = Character;
			}
			m_LoanedCharacter = 0;
			m_LoanedCharacterPlays = 0;
			m_bAutoEquippedCharacter_Halloween15 = true;
			m_bAutoEquippedCharacter_Christmas15 = true;
		}
		public double GetTimeOfGiftCollection()
		{
			return m_TimeOfGiftCollection;
		}
		public double GetTimeOfGameFirstRun()
		{
			return m_TimeOfGameFirstRun;
		}
		public int GetNextFreeGift()
		{
			return m_NextFreeGift;
		}
		public int GetUncollectedGift()
		{
			return m_UncollectedGift;
		}
		public void SetUncollectedGift(int Gift)
		{
			m_UncollectedGift = Gift;
		}
		public int GetUncollectedGiftValue()
		{
			return m_UncollectedGiftValue;
		}
		public void SetUncollectedGiftValue(int Gift)
		{
			m_UncollectedGiftValue = Gift;
		}
		public void FreeGiftCollected(int FreeGiftCount)
		{
			// TotalDays is the distance from 7 plus one: 3 uncollected gives 5, 7 gives 1, and 0
			// gives 8.
			int  TotalDays = Mathf.Abs(m_UncollectedGift - 7) + 1;
			cAnalyticsManager.GetInstance().FreeGift(m_NextFreeGift, TotalDays, m_UncollectedGiftValue);
			cAnalyticsManager.GetInstance().ReceivedCoins(m_UncollectedGiftValue, "Free Gift");
			m_TimeOfGiftCollection = cUtils.GetTotalSeconds ();
			m_UncollectedGift = 0;
			m_UncollectedGiftValue = 0;
			m_NextFreeGift++;
			// Clamps to the last gift index; with FreeGiftCount 7 the index stops at 6, and a
			// count of 0 leaves it at -1.
			if (m_NextFreeGift > FreeGiftCount - 1)
			{
				m_NextFreeGift = FreeGiftCount - 1;
			}			
		}
		public bool GetBatterySaving()
		{
			return m_BatterySaving;
		}
		public void SetBatterySaving(bool bSaving)
		{
			m_BatterySaving = bSaving;
		}
		public int GetCoins()
		{
			return m_Coins;
		}
		public void SetCoins(int Coins)
		{
			m_Coins = Coins;
		}
		/// <summary>
		/// The balance moves by any amount, including negative ones, but only positive amounts add
		/// to the lifetime total. The Potogold count rises only when an achievements instance
		/// exists.
		/// </summary>
		public void AddCoins(int Coins, bool bPotogold = false)
		{
			m_Coins += Coins;
			if (Coins > 0) {
				m_CoinsCollected += Coins;
				cAchievements Achievements = cAchievements.GetInstance();
				if (Achievements != null) {
					Achievements.UpdateAchievements();
					if (bPotogold) {
						m_PotogoldCollected++;
					}
				}
			}
		}
		public int GetCoinsCollected()
		{
			return m_CoinsCollected;
		}
		public int GetPotogoldCollected()
		{
			return m_PotogoldCollected;
		}
		public int GetRunsBeforeGameCenter()
		{
			return m_RunsBeforeGameCenter;
		}
		public void IncrementRunsBeforeGameCenter()
		{
			m_RunsBeforeGameCenter++;
		}
		public int GetFFMessageVersion()
		{
			return m_FFMessageVersion;
		}
		public bool HasPlayedTutorial()
		{
			// Reports false while the tutorial is set to always on, even after PlayedTutorial, and
			// it needs a cTutorial instance to exist.
			return m_bPlayedTutorial && !cTutorial.GetInstance().m_AlwaysOn;
		}
		public void PlayedTutorial()
		{
			m_bPlayedTutorial = true;
		}
		public bool HasWatchedVideoAd()
		{
			return m_bWatchedVideoAd;
		}
		public void WatchedVideoAd()
		{
			m_bWatchedVideoAd = true;
		}
		public int GetLoanedCharacter()
		{
			return m_LoanedCharacter;
		}
		public void SetLoanedCharacter(int Character)
		{
			// A new loan restarts its play count at zero.
			m_LoanedCharacter = Character;
			m_LoanedCharacterPlays = 0;
		}
		public int GetLoanedCharacterPlays()
		{
			return m_LoanedCharacterPlays;
		}
		public void IncrementLoanedCharacterPlays()
		{
			// A play is counted for any loan ID of 0 or more, including the default 0.
			if (m_LoanedCharacter >= 0) {
				m_LoanedCharacterPlays++;
			}
		}
		public int GetShares()
		{
			return m_Shares;
		}
		public void IncrementShares()
		{
			m_Shares++;
			cAchievements Achievements = cAchievements.GetInstance();
			if (Achievements != null) {
				Achievements.UpdateAchievements();
			}
		}
		public int GetBridgeHazardsPassed()
		{
			return m_BridgeHazardsPassed;
		}
		public void IncrementBridgeHazardsPassed()
		{
			m_BridgeHazardsPassed++;
			cAchievements Achievements = cAchievements.GetInstance();
			if (Achievements != null) {
				Achievements.UpdateAchievements();
			}
		}
		public int GetFireballDeaths()
		{
			return m_FireballDeaths;
		}
		public void IncrementFireballDeaths()
		{
			m_FireballDeaths++;
		}
		public int GetWaterDeaths()
		{
			return m_WaterDeaths;
		}
		public void IncrementWaterDeaths()
		{
			m_WaterDeaths++;
		}
		public int GetBladeDeaths()
		{
			return m_BladeDeaths;
		}
		public void IncrementBladeDeaths()
		{
			m_BladeDeaths++;
		}
		public int GetTrainDeaths()
		{
			return m_TrainDeaths;
		}
		public void IncrementTrainDeaths()
		{
			m_TrainDeaths++;
		}
		public bool IsReplayKitEnabled()
		{
			return m_bReplayKit;
		}
		public void SetReplayKitEnabled(bool bEnabled)
		{
			m_bReplayKit = bEnabled;
		}
	}
	public enum ePlayerSettings
	{
		PLAYER_SETTINGS_HAS_SPENT_REAL_MONEY,
		PLAYER_SETTINGS_COUNT
	}
	public enum eAutoEquipCharacters
	{
		AUTO_EQUIP_NONE,
		AUTO_EQUIP_HOLLOWEEN_15,
		AUTO_EQUIP_CHRISTMAS_15
	}
	
	private static cSaveDataComponent_Player m_sInstance = null;

	private cRemoteData m_RemoteData;
	[Tooltip( "Remote data is for downloadable XML which can be used to tweak settings." )]
	public string m_RemoteDataName = string.Empty;

	void Awake()
	{
		// The first instance wins and is kept across scene loads; its data starts as defaults
		// until the save system loads over it.
		if( m_sInstance == null )
		{
			GameObject.DontDestroyOnLoad(this.gameObject);
			m_sInstance = this;
			m_SaveData = new cSaveDataPlayer();
			StoreEvents.OnMarketPurchase += onMarketPurchase;
		}
		else
		{
			// Destroys a duplicate immediately, so only one component holds the player data.
			GameObject.DestroyImmediate(this.gameObject);
		}
	}
	
	private void ResetData() 
	{
		this.GetSaveData().ResetToDefault();
	}
	
	public static cSaveDataComponent_Player GetInstance() 
	{
		return m_sInstance;
	}
	
	public cSaveDataPlayer GetSaveData() 
	{
		return (cSaveDataPlayer)m_SaveData;
	}
	
	override protected void BeforeSave() 
	{
	}
	override protected void BeforeLoad()
	{
	}
	override protected void AfterLoad()
	{
		GetSaveData().AfterLoad();		
	}
	override protected void BeforeDelete()
	{
		ResetData();
	}
	override protected void LinkRemoteData()
	{
		// The lookup needs a non-empty name and a live remote data manager, and the callback is
		// registered only when a matching set is found.
		if (m_RemoteDataName.Length > 0 && cRemoteDataManager.GetInstance()) 
		{
			m_RemoteData = cRemoteDataManager.GetInstance().GetRemoteDataSetWithName(m_RemoteDataName);
		}
		
		if (m_RemoteData != null)
		{
			Debug.Log("Registering for remote data callback");
			cRemoteData.OnRemoteDataProcessed += onRemoteDataProcessed;
		}
	}

	public override void ObjectToSaveData( object obj )
	{
		// Replaces the whole data object with the loaded one; a value of another type makes the
		// cast throw.
		m_SaveData = (cSaveDataPlayer)obj;
	}
	
	override protected void ProcessDBSyncForUpload(Dictionary<string,object> dict) 
	{
	}
	
	override protected void ProcessDBSyncForDownload(Dictionary<string,object> dict)
	{		
	}

	// This gets called when the remote data manager has has downloaded, parsed, and all the values have been read into the cRemoteData object. 
	public void onRemoteDataProcessed(cRemoteData remoteData, string crcName)
	{
		Debug.Log("Received callback as remote data has been processed. You could now read in more values...");

		if (string.Compare(crcName, m_RemoteDataName) == 0) 
		{
		}
	}

	public void onMarketPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> dict) 
	{
	}
}
