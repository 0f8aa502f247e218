using System.IO;
using ElneRex.FFSocial;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Best score, achievements, leaderboards and friends' scores.
	/// </summary>
	public class SocialTests
	{
		// The achievements of src/Resources/Achievements.xml, by their platform names.
		private const string m_ScoreAchievement = "CgkIq4v2m9QbEAIQAQ";		// Score 100
		private const string m_CoinsAchievement = "CgkIq4v2m9QbEAIQAg";		// CoinsCollected 500
		private const string m_ShareAchievement = "CgkIq4v2m9QbEAIQBQ";		// Share 1

		private static string FriendsFile(string Lines)
		{
			string Path = System.IO.Path.GetTempFileName();
			File.WriteAllText(Path, Lines);
			return Path;
		}

		private static void Run(Play Game, int Hops, string Heading, string Score, string Best)
		{
			Game.Hop(Hops);
			Game.DieAndSeeResults();
			Assert.Equal(Heading, Game.Text("GameOver"));
			Assert.Equal(Score, Game.Text("Score"));
			Assert.Equal(Best, Game.Text("BestScore"));
		}

		[Fact]
		public void BestScoreIsKeptThroughARestart()
		{
			using (Play Game = new Play())
			{
				Run(Game, 3, "NEW HIGHSCORE!", "3", "3");
				Game.Restart();
				Run(Game, 1, "GAME OVER", "1", "3");
				// Not signed in: the best is kept on the device only.
				Assert.DoesNotContain("[leaderboard] submit", Game.Printed);
			}
		}

		[Fact]
		public void LeaderboardsAndAchievementsReachThePlatform()
		{
			using (Play Game = new Play())
			{
				Game.DieAndSeeResults();
				Game.Press("cUIEvents.Results_Leaderboards");
				Game.Press("cUIEvents.Results_Achievements");
				Assert.Contains("[leaderboard] GooglePlay leaderboards", Game.Printed);
				Assert.Contains("[achievements] GooglePlay achievements", Game.Printed);
			}
		}

		[Fact]
		public void AnAchievementsPercentageIsSubmittedOnce()
		{
			using (Play Game = new Play())
			{
				// One row and one coin: 1% of a score of 100, 0.2% of 500 coins, sent once each.
				Game.DieAndSeeResults();
				Assert.Equal("1", Game.Text("Score"));
				Assert.Equal(1, Game.Count(m_ScoreAchievement + " 1%"));
				Assert.Equal(1, Game.Count(m_CoinsAchievement + " 0.2%"));
				Assert.Equal(1f, PlayerPrefs.GetFloat("Achievement" + m_ScoreAchievement));

				// One share reaches the amount: 100%, then never again, not even after a restart.
				Game.Press("cUIEvents.Results_Share");
				Game.Press("cUIEvents.Results_Share");
				Game.Restart();
				Game.DieAndSeeResults();
				Game.Press("cUIEvents.Results_Share");
				Assert.Equal(1, Game.Count(m_ShareAchievement + " 100%"));
				Assert.Equal(1, Game.Count(m_ScoreAchievement));
				Assert.Equal(100f, PlayerPrefs.GetFloat("Achievement" + m_ShareAchievement));
			}
		}

		[Fact]
		public void AFriendsMarkerStandsOnTheRowOfTheirScore()
		{
			string Friends = FriendsFile("Ann,3\nBob,0\nCid,-2\n");
			using (Play Game = new Play("GAME_FRIENDS", Friends))
			{
				Game.Hop(3);
				Assert.Equal("3", Game.Text("Score"));
				cFriendScore[] Markers = Object.FindObjectsOfType<cFriendScore>();
				// Scores of zero or less are never marked.
				Assert.Single(Markers);
				Assert.Equal("Ann: 3", Markers[0].m_NameText.text);
				Assert.Equal(Game.Position.z, Markers[0].transform.position.z);

				// Signed in, a new best is posted to the leaderboard.
				Game.DieAndSeeResults();
				Assert.Contains("[leaderboard] submit 3 to Main", Game.Printed);
			}
			File.Delete(Friends);
		}

		[Fact]
		public void TheFirstSignInTellsTheRunsPlayedBeforeIt()
		{
			// The friends file is written only after two runs, so the restart signs in.
			string Friends = Path.Combine(Path.GetTempPath(), "friends-" + System.Guid.NewGuid().ToString("N"));
			using (Play Game = new Play("GAME_FRIENDS", Friends))
			{
				Game.DieAndSeeResults();
				Game.Press("cUIEvents.Back_Action");
				Game.DieAndSeeResults();
				File.WriteAllText(Friends, "Ann,3\n");
				Game.Restart();
				Assert.Contains(AnalyticsInterface.ms_Lines, Line => Line.StartsWith("[analytics] LogEvent Social | Type=GooglePlay | Runs Completed=2 |"));
			}
			File.Delete(Friends);
		}
	}
}
