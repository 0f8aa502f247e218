using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;

namespace ElneRex.RemoteData
{
	/// <summary>
	/// Fetches each named remote data set as XML (format in cRemoteData) from m_RemoteDataAddress,
	/// a folder holding one file "NAME.xml" per set. The sets are fetched in Awake, so they can be
	/// asked for from then on, and announced through cRemoteData.OnRemoteDataProcessed in Start,
	/// once every listener has woken. A missing or broken file gives no data for its set.
	/// Also holds the message that is shown once: the first Message group found in the sets.
	/// </summary>
	public class cRemoteDataManager : MonoBehaviour
	{
		// The Id of the last message shown.
		const string m_FFMessageShownKey = "RemoteData_FFMessageShown";

		[Tooltip("Where the sets are fetched from. Empty: no remote data, the inspector values stay.")]
		public string m_RemoteDataAddress = string.Empty;
		[Tooltip("The names of the sets to fetch, in the order they are announced.")]
		public List<string> m_RemoteDataNames = new List<string>();

		private Dictionary<string, cRemoteData> m_RemoteData = new Dictionary<string, cRemoteData>();
		private List<string> m_Fetched = new List<string>();

		private static cRemoteDataManager ms_Instance = null;

		public static cRemoteDataManager GetInstance()
		{
			return ms_Instance;
		}

		void Awake()
		{
			ms_Instance = this;

			if (string.IsNullOrEmpty(m_RemoteDataAddress))
			{
				return;
			}

			for (int i = 0; i < m_RemoteDataNames.Count; ++i)
			{
				string Name = m_RemoteDataNames[i];
				try
				{
					XmlDocument Document = new XmlDocument();
					Document.XmlResolver = null;
					Document.LoadXml(File.ReadAllText(Path.Combine(m_RemoteDataAddress, Name + ".xml")));
					m_RemoteData[Name] = new cRemoteData(Name, Document);
					m_Fetched.Add(Name);
				}
				catch (System.Exception e) when (e is IOException || e is XmlException)
				{
					Debug.Log("Remote data '" + Name + "' not fetched: " + e.Message);
				}
			}
		}

		void Start()
		{
			for (int i = 0; i < m_Fetched.Count; ++i)
			{
				m_RemoteData[m_Fetched[i]].AnnounceProcessed();
			}
		}

		void OnDestroy()
		{
			ms_Instance = null;
		}

		/// <summary>
		/// The set fetched under this name, or null.
		/// </summary>
		public cRemoteData GetRemoteDataSetWithName(string Name)
		{
			cRemoteData Data;
			m_RemoteData.TryGetValue(Name, out Data);
			return Data;
		}

		/// <summary>
		/// True when the remote data holds a message that has not been shown yet.
		/// </summary>
		public bool HasFFMessage()
		{
			cRemoteData Data = GetFFMessageSet();
			if (Data == null)
			{
				return false;
			}
			return !PlayerPrefs.HasKey(m_FFMessageShownKey) || PlayerPrefs.GetInt(m_FFMessageShownKey) != GetFFMessageId(Data);
		}

		/// <summary>
		/// The message's title, text and link; empty strings for whatever is missing.
		/// </summary>
		public void GetFFMessageContents(out string Title, out string Message, out string URL)
		{
			cRemoteData Data = GetFFMessageSet();
			XmlNode Node = (Data != null) ? Data.GetNodeFromXML("Message") : null;
			Title = GetText(Node, "Title");
			Message = GetText(Node, "Text");
			URL = GetText(Node, "URL");
		}

		/// <summary>
		/// Remembers (saved at once) that the current message has been shown.
		/// </summary>
		public void SetFFMessageShown()
		{
			cRemoteData Data = GetFFMessageSet();
			if (Data != null)
			{
				PlayerPrefs.SetInt(m_FFMessageShownKey, GetFFMessageId(Data));
				PlayerPrefs.Save();
			}
		}

		// The first fetched set, in fetch order, that holds a Message group, or null.
		private cRemoteData GetFFMessageSet()
		{
			for (int i = 0; i < m_Fetched.Count; ++i)
			{
				if (m_RemoteData[m_Fetched[i]].GetNodeFromXML("Message") != null)
				{
					return m_RemoteData[m_Fetched[i]];
				}
			}
			return null;
		}

		// A new message needs a new Id to be shown again.
		private int GetFFMessageId(cRemoteData Data)
		{
			return Data.GetIntFromXml("Id", Data.GetNodeFromXML("Message"), 0);
		}

		private string GetText(XmlNode Node, string Name)
		{
			if (Node == null || Node[Name] == null)
			{
				return string.Empty;
			}
			return Node[Name].InnerText.Trim();
		}
	}
}
