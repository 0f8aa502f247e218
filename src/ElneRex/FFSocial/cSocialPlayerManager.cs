using System;
using System.Collections.Generic;
using UnityEngine;
using ElneRex.SaveData;

namespace ElneRex.FFSocial
{
	/// <summary>
	/// Knows the local player ("me"), whose best score per leaderboard is kept in the save data,
	/// and the friends whose scores the social agent delivers.
	/// </summary>
	public class cSocialPlayerManager : cSaveDataComponent
	{
		[Serializable]
		public class cSaveDataSocial : cSaveDataComponent.cSaveData
		{
			// The local player's best scores: the leaderboard and its score at the same index.
			private List<string> m_Leaderboards = new List<string>();
			private List<int> m_Highscores = new List<int>();

			public void SetHighscore(string Leaderboard, int Score)
			{
				int Index = m_Leaderboards.IndexOf(Leaderboard);
				if (Index < 0)
				{
					m_Leaderboards.Add(Leaderboard);
					m_Highscores.Add(Score);
				}
				else
				{
					m_Highscores[Index] = Score;
				}
			}

			/// <summary>
			/// Gives every kept best score to a player.
			/// </summary>
			public void CopyTo(cSocialPlayer Player)
			{
				for (int i = 0; i < m_Leaderboards.Count; ++i)
				{
					Player.SetHighscore(m_Leaderboards[i], m_Highscores[i]);
				}
			}

			public void ResetToDefault()
			{
				m_Leaderboards.Clear();
				m_Highscores.Clear();
			}
		}

		// The local player's name: the platform's own is not asked for.
		private const string m_MyName = "Me";

		private cSocialPlayer m_Me;

		private List<cSocialPlayer> m_Friends = new List<cSocialPlayer>();

		private static cSocialPlayerManager ms_Instance = null;

		public static cSocialPlayerManager GetInstance()
		{
			return ms_Instance;
		}

		void Awake()
		{
			ms_Instance = this;
			m_SaveData = new cSaveDataSocial();
			m_Me = new cSocialPlayer(m_MyName);
		}

		void OnDestroy()
		{
			ms_Instance = null;
		}

		private cSaveDataSocial GetSaveData()
		{
			return (cSaveDataSocial)m_SaveData;
		}

		public cSocialPlayer GetMe()
		{
			return m_Me;
		}

		/// <summary>
		/// Keeps a score that beats my best on the leaderboard, in me and in the save data, and
		/// posts it when signed in.
		/// </summary>
		public void UpdateMyScore(int Score, string Leaderboard)
		{
			if (Score > m_Me.GetHighscore(Leaderboard))
			{
				m_Me.SetHighscore(Leaderboard, Score);
				GetSaveData().SetHighscore(Leaderboard, Score);

				if (cNativeSocial.Agent.IsLoggedIn())
				{
					cNativeSocial.Agent.SubmitScore(Score, Leaderboard);
				}
			}
		}

		/// <summary>
		/// The agent hands over the friends and their scores once they arrive.
		/// </summary>
		public void SetFriends(List<cSocialPlayer> Friends)
		{
			m_Friends = Friends;
		}

		/// <summary>
		/// A friend whose best on the leaderboard is exactly Score, or null. Friends come from the
		/// native agent, the only social type.
		/// </summary>
		public cSocialPlayer GetSocialPlayerWithScore(int Score, string Leaderboard, eSocialType Type)
		{
			for (int i = 0; i < m_Friends.Count; ++i)
			{
				if (m_Friends[i].GetHighscore(Leaderboard) == Score)
				{
					return m_Friends[i];
				}
			}
			return null;
		}

		//////////////////////////////////////////////////////////////////////////
		// Save data

		override protected void BeforeSave()
		{
		}

		override protected void BeforeLoad()
		{
		}

		override protected void AfterLoad()
		{
			// Me starts again from the loaded best scores.
			m_Me = new cSocialPlayer(m_MyName);
			GetSaveData().CopyTo(m_Me);
		}

		override protected void BeforeDelete()
		{
			GetSaveData().ResetToDefault();
			m_Me = new cSocialPlayer(m_MyName);
		}

		override protected void LinkRemoteData()
		{
		}

		public override void ObjectToSaveData(object obj)
		{
			m_SaveData = (cSaveDataSocial)obj;
		}

		override protected void ProcessDBSyncForUpload(Dictionary<string, object> dict)
		{
		}

		override protected void ProcessDBSyncForDownload(Dictionary<string, object> dict)
		{
		}
	}
}
