using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using UnityEngine;

namespace ElneRex.SaveData
{
	/// <summary>
	/// Loads the data of every save data component in the scene at start-up and writes it on
	/// SaveGame. Each component has its own XML file under Application.persistentDataPath, named
	/// after its class (for example cSaveDataComponent_Player.xml), holding every field of its
	/// [Serializable] save data, private ones included.
	/// </summary>
	public class cSaveDataManager : MonoBehaviour
	{
		private cSaveDataComponent[]	m_Components = new cSaveDataComponent[0];

		//-----------------------------------------------------------------------------
		// Singleton
		//-----------------------------------------------------------------------------
		private static cSaveDataManager ms_Instance = null;
		public static cSaveDataManager GetInstance()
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

		void Start()
		{
			// Every component has made its default data in its Awake by now, and the remote data
			// manager has fetched its data in its own.
			LoadGame();
		}

		//-----------------------------------------------------------------------------
		// Public interface
		//-----------------------------------------------------------------------------
		/// <summary>
		/// Writes every component's data to its file.
		/// </summary>
		public void SaveGame()
		{
			foreach (cSaveDataComponent Component in m_Components)
			{
				Component.OnBeforeSave();
				WriteFile(Component);
			}
		}

		/// <summary>
		/// Resets every component's data to its defaults and writes it.
		/// </summary>
		public void DeleteSave()
		{
			foreach (cSaveDataComponent Component in m_Components)
			{
				Component.OnBeforeDelete();
			}
			SaveGame();
		}

		//-----------------------------------------------------------------------------
		// Internal
		//-----------------------------------------------------------------------------
		private void LoadGame()
		{
			m_Components = UnityEngine.Object.FindObjectsOfType<cSaveDataComponent>();
			// All files are read before any AfterLoad runs, so a save asked for there (the first
			// run stamp) writes loaded data only.
			foreach (cSaveDataComponent Component in m_Components)
			{
				Component.OnBeforeLoad();
				object Data = ReadFile(Component);
				if (Data != null)
				{
					Component.ObjectToSaveData(Data);
				}
			}
			foreach (cSaveDataComponent Component in m_Components)
			{
				Component.OnAfterLoad();
			}
			foreach (cSaveDataComponent Component in m_Components)
			{
				Component.OnLinkRemoteData();
			}
		}

		private static string GetFilePath(cSaveDataComponent Component)
		{
			return Path.Combine(Application.persistentDataPath, Component.GetType().Name + ".xml");
		}

		/// <summary>
		/// The saved data, or null when there is no file or it cannot be read, so that the
		/// defaults stand.
		/// </summary>
		private static object ReadFile(cSaveDataComponent Component)
		{
			string FilePath = GetFilePath(Component);
			if (!File.Exists(FilePath))
			{
				return null;
			}
			try
			{
				DataContractSerializer Serializer = new DataContractSerializer(Component.GetSaveDataObject().GetType());
				using (FileStream Stream = File.OpenRead(FilePath))
				{
					return Serializer.ReadObject(Stream);
				}
			}
			catch (Exception e)
			{
				Debug.Log("Save file " + FilePath + " is damaged, using the defaults: " + e.Message);
				return null;
			}
		}

		private static void WriteFile(cSaveDataComponent Component)
		{
			object Data = Component.GetSaveDataObject();
			DataContractSerializer Serializer = new DataContractSerializer(Data.GetType());
			// Serialized whole in memory first, so a serializer error leaves the old file as it was.
			using (MemoryStream Stream = new MemoryStream())
			{
				XmlWriterSettings Settings = new XmlWriterSettings();
				Settings.Indent = true;
				using (XmlWriter Writer = XmlWriter.Create(Stream, Settings))
				{
					Serializer.WriteObject(Writer, Data);
				}
				File.WriteAllBytes(GetFilePath(Component), Stream.ToArray());
			}
		}
	}
}
