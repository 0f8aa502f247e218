/*
 * Stores one unlocked flag per purchase slot, sized by m_SaveSlots, and keeps a single instance
 * across scenes, as the player save component does. IsUnlocked and Unlock ignore IDs outside 0 to
 * Count-1, so an unknown ID reads as locked and unlocking it changes nothing. BeforeDelete clears
 * every flag, and ObjectToSaveData swaps in loaded data whole.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElneRex.SaveData;
using ElneRex.RemoteData;
using Soomla.Store;

public class cSaveDataComponent_Purchases : cSaveDataComponent
{
	[Serializable]
	public class cSaveDataPurchases : cSaveDataComponent.cSaveData 
	{
		[SerializeField]
		private bool[]	m_Unlocked;

		public cSaveDataPurchases(int Count)
		{
			// The array length is fixed here; only a loaded object can bring a different length.
			m_Unlocked = new bool[Count];
			this.ResetToDefault();
		}
		public void ResetToDefault()
		{
			int Count = 0;
			while (Count < m_Unlocked.Length) {
				m_Unlocked[Count] = false;
				Count++;
			}
		}
		public void AfterLoad()
		{
		}
		public bool IsUnlocked(int ID)
		{
			if (ID >= 0 && ID < m_Unlocked.Length) {
				// For example, with 4 slots, IDs 0 to 3 read their flag, while -1 or 4 return
				// false.
				return m_Unlocked[ID];
			}
			return false;
		}
		public void Unlock(int ID)
		{
			if (ID >= 0 && ID < m_Unlocked.Length) {
				m_Unlocked[ID] = true;
			}
		}
	}

	public int m_SaveSlots;
	
	private static cSaveDataComponent_Purchases m_sInstance = null;

	private cRemoteData m_RemoteData;
	[Tooltip( "Remote data is for downloadable XML which can be used to tweak settings." )]
	public string m_RemoteDataName = string.Empty;
	
	void Awake()
	{
		if( m_sInstance == null )
		{
			GameObject.DontDestroyOnLoad(this.gameObject);
			m_sInstance = this;
			// m_SaveSlots must be set before Awake runs; 0 gives an empty array in which every ID
			// reads as locked.
			m_SaveData = new cSaveDataPurchases(m_SaveSlots);
			StoreEvents.OnMarketPurchase += onMarketPurchase;
		}
		else
		{
			GameObject.DestroyImmediate(this.gameObject);
		}
	}
	
	private void ResetData() 
	{
		this.GetSaveData().ResetToDefault();
	}
	
	public static cSaveDataComponent_Purchases GetInstance() 
	{
		return m_sInstance;
	}
	
	public cSaveDataPurchases GetSaveData() 
	{
		return (cSaveDataPurchases)m_SaveData;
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
		// Remote data is looked up only when a name is set and the manager exists, and the
		// callback is registered only if that set is found.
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
		// The loaded object replaces the current one, so its array length decides which IDs are in
		// range.
		m_SaveData = (cSaveDataPurchases)obj;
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
