using System.Collections.Generic;
using UnityEngine;

namespace ElneRex.FFSocial
{
	/// <summary>
	/// A player known to the social service: the local player or a friend, with a name, a picture
	/// and a best score per leaderboard.
	/// </summary>
	public class cSocialPlayer
	{
		private string m_FullName;

		private Dictionary<string, int> m_Highscores = new Dictionary<string, int>();

		// No pictures are downloaded, so every player shows the same blank square.
		private const int m_AvatarSize = 64;
		private Texture2D m_Avatar = null;

		public cSocialPlayer(string FullName)
		{
			m_FullName = FullName;
		}

		public string GetFullName(eSocialType Type)
		{
			return m_FullName;
		}

		/// <summary>
		/// The best score on a leaderboard; 0 when the player has none there.
		/// </summary>
		public int GetHighscore(string Leaderboard)
		{
			int Score;
			if (m_Highscores.TryGetValue(Leaderboard, out Score))
			{
				return Score;
			}
			return 0;
		}

		public void SetHighscore(string Leaderboard, int Score)
		{
			m_Highscores[Leaderboard] = Score;
		}

		/// <summary>
		/// Puts the player's picture in Avatar; a blank texture made on first use.
		/// </summary>
		public void GetAvatar(eSocialType Type, ref Texture2D Avatar)
		{
			if (m_Avatar == null)
			{
				m_Avatar = new Texture2D(m_AvatarSize, m_AvatarSize);
			}
			Avatar = m_Avatar;
		}
	}
}
