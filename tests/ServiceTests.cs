using Xunit;

namespace Tests
{
	/// <summary>
	/// Ads, analytics and the device: offer wall, rewarded video, offer banners, sharing,
	/// the version and the death event.
	/// </summary>
	public class ServiceTests
	{
		// The scene's settings (host/Scene.cs, stubs/Ads): gatcha price and the ad reward.
		private const int GatchaPrice = 100;
		private const int AdReward = 25;

		/// <summary>
		/// Dies, then goes back to the main menu from the results screen.
		/// </summary>
		private static void RunOnce(Play Game)
		{
			Game.DieAndSeeResults();
			Game.Press("cUIEvents.Back_Action");
			Game.WaitFor(eGameState.STATE_MAIN_MENU);
		}

		[Fact]
		public void OfferWallAddsSavedCoinsAndShowsThePopup()
		{
			using (Play Game = new Play())
			{
				Assert.Equal("0", Game.Text("Coins"));
				Game.Press("cUIEvents.Start_FreeCoins");
				Assert.Equal(AdReward + " COINS REWARDED", Game.Text("CoinsRewarded"));
				Game.Game.Wait(0.1f);
				Assert.Equal(AdReward.ToString(), Game.Text("Coins"));

				Game.Restart();
				Assert.Equal(AdReward, Game.Save.GetCoins());
				Assert.Equal(AdReward.ToString(), Game.Text("Coins"));
			}
		}

		[Fact]
		public void CreditsShowTheVersion()
		{
			using (Play Game = new Play())
			{
				Game.Press("cUIEvents.Start_Credits");
				Game.WaitFor(eGameState.STATE_CREDITS);
				// Game.csproj: Version 1.0.0.
				Assert.Equal("p4-1.0.0.0 (1.0.0)", Game.Text("Version"));
			}
		}

		/// <summary>
		/// The video offer waits for its run count (2 before any video is watched); the gatcha
		/// banner shows once the coins reach its price, else the coins still needed.
		/// </summary>
		[Theory]
		[InlineData(0)]
		[InlineData(4)]
		public void ResultsOfferTheVideoAfterItsRunsAndTheGatchaWhenAffordable(int OfferWalls)
		{
			using (Play Game = new Play())
			{
				for (int i = 0; i < OfferWalls; ++i)
				{
					Game.Press("cUIEvents.Start_FreeCoins");
				}
				Game.DieAndSeeResults();
				Assert.False(Play.Shown("Results_VideoAd"));
				Game.Press("cUIEvents.Back_Action");
				Game.WaitFor(eGameState.STATE_MAIN_MENU);
				Game.DieAndSeeResults();
				Assert.True(Play.Shown("Results_VideoAd"));
				Assert.Equal(AdReward.ToString(), Game.Text("VideoReward"));

				int Coins = Game.Save.GetCoins();
				Assert.Equal(Coins >= GatchaPrice, Play.Shown("Results_Gatcha"));
				if (Coins < GatchaPrice)
				{
					Assert.Equal("Coins to go!", Game.Text("CoinsLeft"));
					Assert.Equal((GatchaPrice - Coins).ToString(), Game.Text("CoinsLeftAmount"));
				}
			}
		}

		[Fact]
		public void WatchingTheVideoAddsTheRewardAndShowsIt()
		{
			using (Play Game = new Play())
			{
				RunOnce(Game);
				Game.DieAndSeeResults();
				int Coins = Game.Save.GetCoins();
				Game.Press("cUIEvents.Results_VideoAd");
				Game.Game.Wait(0.5f);

				Assert.Equal("Coins earned!", Game.Text("CoinsLeft"));
				Assert.Equal(AdReward.ToString(), Game.Text("CoinsLeftAmount"));
				Assert.False(Play.Shown("Results_VideoAd"));
				Assert.Equal(Coins + AdReward, Game.Save.GetCoins());
				Assert.True(Game.Save.HasWatchedVideoAd());

				Game.Restart();
				Assert.Equal(Coins + AdReward, Game.Save.GetCoins());
			}
		}

		[Fact]
		public void SharingTheScorePrintsItAndCountsAShare()
		{
			using (Play Game = new Play())
			{
				Game.Hop(2);
				Game.DieAndSeeResults();
				Game.Press("cUIEvents.Results_Share");

				Assert.Matches(@"\[share sheet\] I scored 2 in #\w+! " + System.Text.RegularExpressions.Regex.Escape(cUtils.GetGameURL()), Game.Printed);
				Assert.Equal(1, Game.Save.GetShares());
				Assert.Contains(AnalyticsInterface.ms_Lines, Line => Line.Contains(" Social | Native Share=Results"));
			}
		}

		/// <summary>
		/// A death logs a "Results" event with its cause: caught by the camera, or a tile's hazard
		/// (the test set placed second on the track).
		/// </summary>
		[Theory]
		[InlineData("", 1, "Murder")]
		[InlineData("Pond", 5, "TILE_TYPE_WATER")]
		public void ADeathLogsItsCause(string TestSet, int Hops, string Cause)
		{
			using (Play Game = new Play("GAME_TEST_SET", TestSet))
			{
				Game.Hop(Hops);
				Game.WaitFor(eGameState.STATE_DEAD, 20);

				Assert.Contains(AnalyticsInterface.ms_Lines, Line => Line.StartsWith("[analytics] LogEventFlurry Results |") &&
					Line.Contains("| Death Type=" + Cause + " |") && Line.Contains("| Score=0-10 |"));
			}
		}
	}
}
