using Xunit;

namespace Tests
{
	public class GameTests
	{
		[Fact]
		public void SplashLeadsToTheMainMenu()
		{
			using (Play Game = new Play())
			{
				Assert.Equal(eGameState.STATE_MAIN_MENU, Game.State);
				Assert.Contains("screen: StartScreen", Game.Game.Show());
				// The splash freed its images and took its unloader with it.
				Assert.Empty(UnityEngine.Object.FindObjectsOfType<cUnloadSplashScreen>());
			}
		}

		[Fact]
		public void TapStartsARunAndHopsOneRow()
		{
			using (Play Game = new Play())
			{
				Game.Hop(1);
				Assert.Equal(eGameState.STATE_PLAYING, Game.State);
				Assert.Equal(1.5f, Game.Position.z);
				Game.Hop(1);
				Assert.Equal(2.5f, Game.Position.z);
				Assert.Equal("2", Game.Text("Score"));
			}
		}
	}
}
