/*
 * Drives the whole game through a Play harness and checks what each step leaves behind. Each test
 * builds a fresh Play in a using block, so it is disposed at the end of the test. The test then
 * presses UI buttons by name, taps, hops and swipes, moves time on with Wait, and checks the game
 * state, the player's position, on-screen texts, audio and save data. Positions sit on a grid of
 * one unit per row and lane, and the player starts at z 0.5, so n forward hops give z = n + 0.5.
 * Lookups go through FindObjectsOfType, which in the stub engine returns only active objects and
 * enabled behaviours, in creation order, so counts and first matches depend on what is active.
 */
using System.Linq;
using Host;
using Soomla.Store;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The start, the menus, a run and its deaths, coins, score and sound.
	/// </summary>
	public class GameTests
	{
		/// <summary>
		/// Returns the first match in the order FindObjectsOfType gives, skipping inactive objects
		/// and disabled behaviours, or null when there is none.
		/// </summary>
		private static T Find<T>() where T : Object
		{
			return Object.FindObjectsOfType<T>().FirstOrDefault();
		}

		[Fact]
		public void SplashLeadsToTheMainMenu()
		{
			// Constructing Play is enough to reach the main menu, so the asserts check that the
			// splash step has already finished by then.
			using (Play Game = new Play())
			{
				Assert.Equal(eGameState.STATE_MAIN_MENU, Game.State);
				Assert.Contains("screen: StartScreen", Game.Game.Show());
				// The splash freed its images and took its unloader with it; the menu plays its
				// first-time intro.
				Assert.Empty(Object.FindObjectsOfType<cUnloadSplashScreen>());
				Assert.True(cStartScreen.GetInstance().GetComponent<Animator>().GetBool("FirstTime"));
				Assert.Equal("SOUND ON", Game.Text("Sound"));
			}
		}

		[Fact]
		public void SettingsButtonTogglesThePanel()
		{
			using (Play Game = new Play())
			{
				Game.Press("cUIEvents.Start_Settings");
				// The panel is not looked up by its own name: it is the m_OptionalObject of the
				// button named Start_Settings, and First throws if that button is not active.
				GameObject Panel = Object.FindObjectsOfType<cUIEvents>().First(Button => Button.name == "Start_Settings").m_OptionalObject;
				Assert.True(Panel.GetComponent<Animator>().GetBool("Toggle"));
			}
		}

		/// <summary>
		/// Each row gives the button to press, the state it must lead to and the screen name that
		/// Show must then report.
		/// </summary>
		[Theory]
		[InlineData("Start_Credits", eGameState.STATE_CREDITS, "CreditsScreen")]
		[InlineData("Start_CharacterSelect", eGameState.STATE_CHARACTER_SELECT, "CharacterSelectScreen")]
		public void MenuScreensOpenAndBackReturnsToTheMainMenu(string Button, eGameState State, string Screen)
		{
			using (Play Game = new Play())
			{
				Game.Press("cUIEvents." + Button);
				Assert.Equal(State, Game.State);
				Assert.Contains("screen: " + Screen, Game.Game.Show());
				Game.Press("cUIEvents.Back_Action");
				Assert.Equal(eGameState.STATE_MAIN_MENU, Game.State);
				Assert.Contains("screen: StartScreen", Game.Game.Show());
			}
		}

		[Fact]
		public void BackStepsBackFromTheSpecialOfferAndTheResults()
		{
			using (Play Game = new Play())
			{
				Game.Press("cUIEvents.Start_CharacterSelect");
				// Four Right presses, each given a second to finish, land on the entry from which
				// Characters_SpecialPurchase is pressed.
				for (int i = 0; i < 4; ++i)
				{
					Game.Press("cUIEvents.Characters_Right");
					Game.Game.Wait(1);
				}
				Game.Press("cUIEvents.Characters_SpecialPurchase");
				Assert.Equal(eGameState.STATE_SPECIAL_PURCHASE, Game.State);
				Game.Press("cUIEvents.Back_Action");
				Assert.Equal(eGameState.STATE_CHARACTER_SELECT, Game.State);

				// The first Back leaves character select. A run and a death then bring up the
				// results, and Back from there returns to the menu with the player at (0, 0, 0.5)
				// again.
				Game.Press("cUIEvents.Back_Action");
				Game.DieAndSeeResults();
				Game.Press("cUIEvents.Back_Action");
				Assert.Equal(eGameState.STATE_MAIN_MENU, Game.State);
				Assert.Equal(new Vector3(0, 0, 0.5f), Game.Position);
			}
		}

		[Fact]
		public void ButtonsWaitForAScreenSwitchToFinish()
		{
			using (Play Game = new Play())
			{
				cUIEvents Buttons = Find<cUIEvents>();
				// The handlers are called directly with no time in between, so the second call
				// comes while the first transition is still running.
				Buttons.Start_Credits();
				// Still leaving the start screen: a second press is refused.
				Assert.True(cUserInterface.GetInstance().IsTransitioning());
				Buttons.Start_CharacterSelect();
				// A tenth of a second is enough for the transition to end, and the state shows
				// that the first press won.
				Game.Game.Wait(0.1f);
				Assert.Equal(eGameState.STATE_CREDITS, Game.State);
				Assert.False(cUserInterface.GetInstance().IsTransitioning());
			}
		}

		[Fact]
		public void TapStartsARunAndEachTapHopsOneRow()
		{
			using (Play Game = new Play())
			{
				// One hop from z 0.5 gives 1.5, and two more give 3.5; the score of 3 counts the
				// rows gained.
				Game.Hop(1);
				Assert.Equal(eGameState.STATE_PLAYING, Game.State);
				Assert.Contains("screen: InGameScreen", Game.Game.Show());
				Assert.Equal(new Vector3(0, 0, 1.5f), Game.Position);
				Game.Hop(2);
				Assert.Equal(3.5f, Game.Position.z);
				Assert.Equal("3", Game.Text("Score"));
				Assert.Equal(3, cGame.GetInstance().GetScore());
			}
		}

		[Fact]
		public void SwipesHopSidewaysWithinTheLanesAndBack()
		{
			using (Play Game = new Play())
			{
				Game.Hop(2);
				// From lane 0, four left swipes would reach x -4, so the fourth is refused. Each
				// swipe gets 0.3 s to land before the next.
				for (int i = 0; i < 4; ++i)
				{
					Game.Game.Swipe("left");
					Game.Game.Wait(0.3f);
				}
				// The lanes end three to each side.
				Assert.Equal(new Vector3(-3, 0, 2.5f), Game.Position);
				Game.Game.Swipe("right");
				Game.Game.Wait(0.3f);
				Game.Game.Swipe("down");
				Game.Game.Wait(0.3f);
				// Right, then down: x -3 + 1 = -2 and z 2.5 - 1 = 1.5.
				Assert.Equal(new Vector3(-2, 0, 1.5f), Game.Position);
				// Hopping back does not lower the score.
				Assert.Equal(2, cGame.GetInstance().GetScore());
				Game.Game.Swipe("up");
				Game.Game.Wait(0.3f);
				// Up moves forward one row as a tap does: 1.5 + 1 = 2.5.
				Assert.Equal(2.5f, Game.Position.z);
			}
		}

		[Fact]
		public void TapsDuringAHopQueueUpToTheLimit()
		{
			using (Play Game = new Play())
			{
				Game.Hop(1);
				for (int i = 0; i < 4; ++i)
				{
					Game.Game.Tap();
				}
				// One second lets the three accepted hops finish: 1.5 + 3 = 4.5.
				Game.Game.Wait(1);
				// One hop at once, two queued; the fourth tap is dropped.
				Assert.Equal(4.5f, Game.Position.z);
			}
		}

		[Fact]
		public void ObstaclesRefuseTheHop()
		{
			using (Play Game = new Play())
			{
				// The tutorial set has a column in the centre lane of its third row.
				Game.Hop(7);
				// Seven hops from 0.5 would reach 7.5. Stopping at 6.5 means the last hop was
				// refused, and the state staying PLAYING shows that the obstacle blocks the player
				// without killing.
				Assert.Equal(new Vector3(0, 0, 6.5f), Game.Position);
				Assert.Equal(eGameState.STATE_PLAYING, Game.State);
				Game.Game.Swipe("left");
				Game.Game.Wait(0.3f);
				Game.Hop(1);
				// One lane to the left the row is open: x -1 and z 6.5 + 1 = 7.5.
				Assert.Equal(new Vector3(-1, 0, 7.5f), Game.Position);
			}
		}

		[Fact]
		public void PauseCountsDownThenResumes()
		{
			using (Play Game = new Play())
			{
				Game.Hop(1);
				// The touch of a button press is cancelled, so no hop follows.
				Game.Press("cUIEvents.Back_Action");
				Assert.Equal(eGameState.STATE_PAUSED, Game.State);
				Assert.True(cGame.IsPaused());
				Assert.Equal("PAUSED", Game.Text("Paused"));

				// The second Back resumes through a countdown: it shows 3 at once and 2 after 1.5
				// s, and the game is still paused meanwhile.
				Game.Press("cUIEvents.Back_Action");
				Assert.Equal("3", Game.Text("Countdown"));
				Game.Game.Wait(1.5f);
				Assert.Equal("2", Game.Text("Countdown"));
				Assert.True(cGame.IsPaused());
				Game.Game.Wait(2);
				// At 3.5 s in all the countdown is over. z still at 1.5 confirms that neither Back
				// press caused a hop, and the hop afterwards works as usual.
				Assert.Equal(eGameState.STATE_PLAYING, Game.State);
				Assert.False(cGame.IsPaused());
				Assert.Equal(1.5f, Game.Position.z);
				Game.Hop(1);
				Assert.Equal(2.5f, Game.Position.z);
			}
		}

		[Fact]
		public void TheDefaultCharacterIsEquippedAndALockedSelectionFallsBack()
		{
			using (Play Game = new Play())
			{
				// A fresh save starts with Explorer in play and the AUTO_EQUIP_CHRISTMAS_15 flag
				// already set.
				Assert.Equal("Explorer", cPlayerController.GetInstance().GetPlayer().m_PlayerName);
				Assert.True(Game.Save.HasAutoEquippedCharacter(cSaveDataComponent_Player.eAutoEquipCharacters.AUTO_EQUIP_CHRISTMAS_15));

				// The random placeholder plays as an unlocked character.
				Game.Press("cUIEvents.Start_CharacterSelect");
				for (int i = 0; i < 5; ++i)
				{
					Game.Press("cUIEvents.Characters_Right");
					Game.Game.Wait(1);
				}
				Game.Press("cUIEvents.Characters_Equip");
				// Five Right presses move the selection from index 0 to 5. Equipping it saves 5,
				// while the player in play stays Explorer.
				Assert.Equal(5, Game.Save.GetSelectedCharacter());
				Assert.Equal("Explorer", cPlayerController.GetInstance().GetPlayer().m_PlayerName);

				// A saved selection that is not unlocked goes back to the first character.
				Game.Save.SetSelectedCharacter(2);
				// The save is written before Restart so that the restarted game reads index 2 back
				// from it and then falls back to 0.
				ElneRex.SaveData.cSaveDataManager.GetInstance().SaveGame();
				Game.Restart();
				Assert.Equal(0, Game.Save.GetSelectedCharacter());
				Assert.Equal("Explorer", cPlayerController.GetInstance().GetPlayer().m_PlayerName);
			}
		}

		[Fact]
		public void ACharactersEffectsFollowItIntoTheRun()
		{
			using (Play Game = new Play())
			{
				Game.Hop(1);
				Game.Game.Wait(0.1f);
				// One hop and a tenth of a second in, a trail exists and no post effect is
				// enabled.
				Assert.NotNull(GameObject.FindObjectsOfType<TrailRenderer>().FirstOrDefault());
				Assert.DoesNotContain(Object.FindObjectsOfType<PostEffect>(), Effect => Effect.enabled);

				Game.DieAndSeeResults();
				Game.Press("cUIEvents.Back_Action");
				// This static flag is set before Characters_Buy. The later check that Wizard is in
				// play shows that the purchase two places to the right went through.
				SoomlaStore.TestMarketPurchasesPay = true;
				Game.Press("cUIEvents.Start_CharacterSelect");
				Game.Press("cUIEvents.Characters_Right");
				Game.Game.Wait(1);
				Game.Press("cUIEvents.Characters_Right");
				Game.Game.Wait(1);
				Game.Press("cUIEvents.Characters_Buy");
				Game.Press("cUIEvents.Back_Action");
				Game.Press("cUIEvents.Characters_Equip");

				// The wizard darkens the view, brings the disco bloom and its own screen effect.
				Assert.Equal("Wizard", cPlayerController.GetInstance().GetPlayer().m_PlayerName);
				// The names come in FindObjectsOfType order, so the expected array depends on the
				// creation order of the PostEffect components as well as on which of them are on.
				string[] Enabled = Object.FindObjectsOfType<PostEffect>().Where(Effect => Effect.enabled).Select(Effect => Effect.m_Effect).ToArray();
				Assert.Equal(new[] { "VignetteDarken", "BloomDisco" }, Enabled);
				Assert.NotNull(cPlayerController.GetInstance().GetPlayer().GetScreenEffect());
			}
		}

		[Fact]
		public void APlatformCarriesThePlayerOverWater()
		{
			using (Play Game = new Play("GAME_TEST_SET", "River"))
			{
				Game.Hop(5);
				// The platform taken is the first whose object lies past z 5, the row just beyond
				// the five hops.
				cMovingPlatformBehaviour Platform = Object.FindObjectsOfType<cMovingPlatformBehaviour>().First(Found => Found.m_Object.transform.position.z > 5);
				// Hop when the platform will be in the lane as the hop lands.
				while (Mathf.Abs(Platform.GetWorldPosition(0.2f).x) > 0.3f)
				{
					// Time moves in thirtieths of a second until the platform's position 0.2 s
					// ahead is within 0.3 of x 0.
					Game.Game.Wait(1.0f / 30);
				}
				Game.Hop(1);
				// X is read just after the hop. Half a second later the player is alive, has moved
				// sideways with the platform and sits at z 0.5 + 6 = 6.5.
				float X = Game.Position.x;
				Game.Game.Wait(0.5f);
				Assert.Equal(eGameState.STATE_PLAYING, Game.State);
				Assert.NotEqual(X, Game.Position.x);
				Assert.Equal(6.5f, Game.Position.z);
			}
		}

		[Fact]
		public void TheCameraCrushesAPlayerLeftBehind()
		{
			using (Play Game = new Play())
			{
				Game.Hop(1);
				// With no input after one hop the player is left behind and dies, and the
				// analytics lines record the death type Murder.
				Game.WaitFor(eGameState.STATE_DYING, 15);
				Assert.True(cPlayerController.GetInstance().IsDead());
				Assert.Contains("Death Type=Murder", string.Join("\n", AnalyticsInterface.ms_Lines));
				Game.WaitFor(eGameState.STATE_DEAD);
				// Once the player is fully dead, the game holds a screenshot.
				Assert.NotNull(cGame.GetInstance().GetScreenshot());
			}
		}

		[Fact]
		public void TheTrackStartsWithTheTutorialUntilItIsPlayedAndRecyclesSetsBehind()
		{
			using (Play Game = new Play())
			{
				// Sets are sorted by z because FindObjectsOfType gives creation order. A fresh
				// save starts with the tutorial start and tutorial sets, then easy, then medium.
				cSet[] Sets = Object.FindObjectsOfType<cSet>().OrderBy(Set => Set.GetPosition().z).ToArray();
				Assert.Equal(6, Sets.Length);
				Assert.Equal(cSet.eDifficulty.TUTORIAL_START, Sets[0].GetDifficulty());
				Assert.Equal(cSet.eDifficulty.TUTORIAL, Sets[1].GetDifficulty());
				Assert.Equal(cSet.eDifficulty.EASY, Sets[2].GetDifficulty());
				Assert.Equal(cSet.eDifficulty.MEDIUM, Sets[3].GetDifficulty());

				// A hop off the centre lane plays the tutorial; the next track starts plainly.
				Game.Hop(1);
				Game.Game.Swipe("left");
				Game.Game.Wait(0.3f);
				Assert.True(Game.Save.HasPlayedTutorial());
				Game.DieAndSeeResults();
				Game.Press("cUIEvents.Back_Action");
				Sets = Object.FindObjectsOfType<cSet>().OrderBy(Set => Set.GetPosition().z).ToArray();
				// After a death and a return to the menu the track is rebuilt without tutorials:
				// START, then EASY.
				Assert.Equal(cSet.eDifficulty.START, Sets[0].GetDifficulty());
				Assert.Equal(cSet.eDifficulty.EASY, Sets[1].GetDifficulty());

				// Landing on the fourth set recycles the first, and a new set joins the end.
				cSetManager.GetInstance().OnPlayerLand(Sets[3].GetPosition(), false);
				Assert.False(Sets[0].gameObject.activeSelf);
				// The count stays at six because FindObjectsOfType skips the first set, now
				// inactive, and counts the set added at the end.
				Assert.Equal(6, Object.FindObjectsOfType<cSet>().Length);
			}
		}

		[Fact]
		public void LandingInWaterKillsAndTheResultsShowTheScore()
		{
			using (Play Game = new Play("GAME_TEST_SET", "Pond"))
			{
				// Five hops reach the water in the Pond set: the player is dying at once, the save
				// counts one water death and the DeathWater child is shown.
				Game.Hop(5);
				Assert.Equal(eGameState.STATE_DYING, Game.State);
				Assert.Equal(1, Game.Save.GetWaterDeaths());
				Assert.True(cPlayerController.GetInstance().transform.Find("DeathWater").gameObject.activeSelf);
				Game.WaitFor(eGameState.STATE_DEAD);
				Game.Game.Wait(1);
				Assert.Contains("screen: ResultsScreen", Game.Game.Show());
				// The results show 5, one point for each row hopped.
				Assert.Equal("5", Game.Text("Score"));
			}
		}

		/// <summary>
		/// Each row names a test set, the hops needed to reach its hazard, the expected analytics
		/// death type and the only death object that may be shown. For Crumble that object is null,
		/// so every death object must stay inactive.
		/// </summary>
		[Theory]
		[InlineData("Spikes", 6, "TILE_TYPE_SPIKES", "DeathGeneric")]
		[InlineData("Traps", 6, "TILE_TYPE_BEAR_TRAP", "DeathGeneric")]
		[InlineData("Blades", 6, "TILE_TYPE_BLADE", "DeathGeneric")]
		[InlineData("Gates", 6, "TILE_TYPE_GATE", "DeathGeneric")]
		[InlineData("Fire", 6, "TILE_TYPE_PROJECTILE_SHOOTER", "DeathFireball")]
		[InlineData("Rails", 6, "TILE_TYPE_TRAIN_TRACK", "DeathGeneric")]
		[InlineData("Crumble", 6, "TILE_TYPE_BROKEN_FLOOR", null)]
		[InlineData("Hammers", 6, "TILE_TYPE_HAMMER_GROUND", "DeathGeneric")]
		[InlineData("Boulders", 6, "TILE_TYPE_BOULDER", "DeathGeneric")]
		public void EachHazardKillsInItsOwnWay(string Set, int Hops, string Cause, string DeathObject)
		{
			using (Play Game = new Play("GAME_TEST_SET", Set))
			{
				Game.Hop(Hops);
				Game.WaitFor(eGameState.STATE_DYING, 6);
				Assert.Contains("Death Type=" + Cause, string.Join("\n", AnalyticsInterface.ms_Lines));
				foreach (GameObject Death in cPlayerController.GetInstance().m_DeathObjects)
				{
					Assert.Equal(Death.name == DeathObject, Death.activeSelf);
				}
				// Blade, fireball and train deaths are counted.
				Assert.Equal(Set == "Blades" ? 1 : 0, Game.Save.GetBladeDeaths());
				Assert.Equal(Set == "Fire" ? 1 : 0, Game.Save.GetFireballDeaths());
				Assert.Equal(Set == "Rails" ? 1 : 0, Game.Save.GetTrainDeaths());
				Game.WaitFor(eGameState.STATE_DEAD);
			}
		}

		[Fact]
		public void CrossingABridgeHazardIsCounted()
		{
			using (Play Game = new Play("GAME_TEST_SET", "Bridge"))
			{
				// Nine hops take the player over the Bridge set alive, and the save counts one
				// bridge hazard passed.
				Game.Hop(9);
				Assert.Equal(eGameState.STATE_PLAYING, Game.State);
				Assert.Equal(1, Game.Save.GetBridgeHazardsPassed());
			}
		}

		[Fact]
		public void CoinsAreCollectedIntoTheSave()
		{
			using (Play Game = new Play())
			{
				// The first set has four coins in the centre lane; three of them show.
				Assert.Equal(3, Object.FindObjectsOfType<cCoin>().Count(Coin => Coin.transform.position.z < 5));
				// Three hops over the first coin rows collect all three visible coins, and the
				// Coins text shows the total.
				Game.Hop(3);
				Assert.Equal(3, cGame.GetInstance().GetCoinsCollected());
				Assert.Equal("3", Game.Text("Coins"));
				Game.DieAndSeeResults();
				// Restart reloads from the save, so the coin totals written at the end of the run
				// read 3 each.
				Game.Restart();
				Assert.Equal(3, Game.Save.GetCoins());
				Assert.Equal(3, Game.Save.GetCoinsCollected());

				// A coin that showed a pot of gold and is shown again as a plain coin leaves alone
				// the pot that another coin has taken since.
				cPlayerManager.GetInstance().GetPlayer(0).GetComponent<cPlayer>().m_UnlockPotoGold = true;
				cCoin[] Coins = Object.FindObjectsOfType<cCoin>();
				for (int i = 0; i < 4; ++i)
				{
					// The first coin rolls a pot and then a coin, the second a pot, the first a coin.
					cRemoteVariables.GetInstance().m_PotogoldSpawnProbabiity = i % 2 == 0 ? 1 : 0;
					Coins[i == 2 ? 1 : 0].Show();
				}
				// Only Coins[1] is checked: the pot it took at i = 2 must still be there after
				// Coins[0] was shown as a plain coin at i = 3.
				Assert.Contains(Coins[1].gameObject.GetComponentsInChildren<Transform>(), Child => Child.name.StartsWith("Potogold"));
			}
		}

		[Fact]
		public void SoundsFollowTheSoundSetting()
		{
			using (Play Game = new Play("GAME_TEST_SET", "Spikes"))
			{
				// Music is the cMusic object's source, and Spikes is the source of the first
				// in-game sound in the Spikes set.
				AudioSource Music = cMusic.GetInstance().GetComponent<AudioSource>();
				AudioSource Spikes = Find<cIngameSound>().m_AudioSource;
				Assert.True(cAudioManager.GetInstance().m_Ambient.isPlaying);
				Game.Hop(1);
				Assert.Contains(cAudioManager.GetInstance().m_Channels, Channel => Channel.isPlaying && Channel.clip.name == "Indy_Jump");

				// Pausing pauses the in-game sounds; resuming brings the ambience back.
				Game.Press("cUIEvents.Back_Action");
				// Pausing stops the ambience and sets Spikes to volume 0. Resuming and waiting 3.5
				// s, the length of the countdown, brings both back, with Spikes at 1.
				Assert.False(cAudioManager.GetInstance().m_Ambient.isPlaying);
				Assert.Equal(0, Spikes.volume);
				Game.Press("cUIEvents.Back_Action");
				Game.Game.Wait(3.5f);
				Assert.True(cAudioManager.GetInstance().m_Ambient.isPlaying);
				Assert.Equal(1, Spikes.volume);

				Game.DieAndSeeResults();
				Game.Press("cUIEvents.Back_Action");
				// At the menu, the first Start_Sound press turns sound off: the music and Spikes
				// go to volume 0 and the ambience stops.
				Game.Press("cUIEvents.Start_Sound");
				Assert.Equal(0, Music.volume);
				Assert.Equal(0, Spikes.volume);
				Assert.False(cAudioManager.GetInstance().IsSoundEnabled());
				Assert.False(cAudioManager.GetInstance().m_Ambient.isPlaying);
				Game.Press("cUIEvents.Start_Sound");
				// The music fades back in.
				Game.Game.Wait(1.1f);
				// After the fade the music is at volume 1 and the ambience plays again.
				Assert.Equal(1, Music.volume);
				Assert.True(cAudioManager.GetInstance().m_Ambient.isPlaying);
			}
		}
	}
}
