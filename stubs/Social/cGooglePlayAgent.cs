// Stand-in for the platform's social service (the Google Play games agent behind
// cNativeSocial.Agent). Not signed in unless the environment variable GAME_FRIENDS names a file
// of "name,score" lines: then it is signed in as the local player, and those friends' scores on
// the game's leaderboard arrive once the game is running. What the player would see (the
// leaderboard, the achievements, what is posted) is printed as one line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace ElneRex.FFSocial
{
	public class cGooglePlayAgent : MonoBehaviour, iNativeSocialAgent
	{
		// The game's one leaderboard, the one the friends file scores.
		private const string m_Leaderboard = "Main";

		// Remembers on the device that a sign-in has happened before.
		private const string m_SignedInBeforeKey = "social_signed_in_before";

		private bool m_bLoggedIn = false;
		private bool m_bScoresDelivered = false;
		private List<cSocialPlayer> m_Friends = new List<cSocialPlayer>();

		public string SocialName
		{
			get { return "GooglePlay"; }
		}

		void Awake()
		{
			string FriendsFile = Environment.GetEnvironmentVariable("GAME_FRIENDS");
			if (!string.IsNullOrEmpty(FriendsFile) && File.Exists(FriendsFile))
			{
				m_bLoggedIn = true;
				foreach (string Line in File.ReadAllLines(FriendsFile))
				{
					// "name,score"; lines that are not are left out.
					int Comma = Line.LastIndexOf(',');
					int Score;
					if (Comma > 0 && int.TryParse(Line.Substring(Comma + 1).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out Score))
					{
						cSocialPlayer Friend = new cSocialPlayer(Line.Substring(0, Comma).Trim());
						Friend.SetHighscore(m_Leaderboard, Score);
						m_Friends.Add(Friend);
					}
				}
			}

			cNativeSocial.Agent = this;
		}

		void OnDestroy()
		{
			if (cNativeSocial.Agent == (iNativeSocialAgent)this)
			{
				cNativeSocial.Agent = null;
			}
		}

		// The sign-in and the friends' scores are reported on the first frame, once every
		// script has started.
		void Update()
		{
			if (m_bLoggedIn && !m_bScoresDelivered)
			{
				m_bScoresDelivered = true;
				Console.WriteLine("[social] signed in to " + SocialName + ", " + m_Friends.Count + " friends' scores");

				if (PlayerPrefs.GetInt(m_SignedInBeforeKey) == 0)
				{
					PlayerPrefs.SetInt(m_SignedInBeforeKey, 1);
					PlayerPrefs.Save();
					if (cNativeSocialManager.OnFirstEverAuthenticatedSuccess != null)
					{
						cNativeSocialManager.OnFirstEverAuthenticatedSuccess();
					}
				}

				cSocialPlayerManager.GetInstance().SetFriends(m_Friends);
				if (cGameCenterManager.OnGetScoreSuccess != null)
				{
					cGameCenterManager.OnGetScoreSuccess();
				}
			}
		}

		public bool IsLoggedIn()
		{
			return m_bLoggedIn;
		}

		public void ShowLeaderboard()
		{
			Console.WriteLine("[leaderboard] " + SocialName + " leaderboards");
		}

		public void ShowAchievements()
		{
			Console.WriteLine("[achievements] " + SocialName + " achievements");
		}

		public void SubmitAchievements(Dictionary<string, double> achievements, bool showDialogue)
		{
			List<string> Entries = new List<string>();
			foreach (KeyValuePair<string, double> Entry in achievements)
			{
				// The game keeps percentages as floats: printed as one, without the double's noise.
				Entries.Add(Entry.Key + " " + ((float)Entry.Value).ToString(CultureInfo.InvariantCulture) + "%");
			}
			Console.WriteLine("[achievements] submit " + string.Join(", ", Entries) + (showDialogue ? " (with dialogue)" : ""));
		}

		public void SubmitScore(int Score, string Leaderboard)
		{
			Console.WriteLine("[leaderboard] submit " + Score + " to " + Leaderboard);
		}
	}
}
