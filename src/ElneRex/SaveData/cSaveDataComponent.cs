using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElneRex.SaveData
{
	/// <summary>
	/// Base of every component whose data the save manager keeps. A subclass holds its data in
	/// m_SaveData, an instance of its own [Serializable] subclass of cSaveData made in its Awake,
	/// and hears of each step through the hooks below.
	/// </summary>
	public abstract class cSaveDataComponent : MonoBehaviour
	{
		[Serializable]
		public class cSaveData
		{
		}

		protected cSaveData m_SaveData;

		protected abstract void BeforeSave();
		protected abstract void BeforeLoad();
		protected abstract void AfterLoad();
		protected abstract void BeforeDelete();
		protected abstract void LinkRemoteData();
		public abstract void ObjectToSaveData(object obj);
		protected abstract void ProcessDBSyncForUpload(Dictionary<string, object> dict);
		protected abstract void ProcessDBSyncForDownload(Dictionary<string, object> dict);

		// The manager's way in to the hooks above.
		internal cSaveData GetSaveDataObject()
		{
			return m_SaveData;
		}

		internal void OnBeforeSave()
		{
			BeforeSave();
		}

		internal void OnBeforeLoad()
		{
			BeforeLoad();
		}

		internal void OnAfterLoad()
		{
			AfterLoad();
		}

		internal void OnBeforeDelete()
		{
			BeforeDelete();
		}

		internal void OnLinkRemoteData()
		{
			LinkRemoteData();
		}
	}
}
