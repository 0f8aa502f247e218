using System;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using ElneRex.SaveData;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The save files and the free gift, played through the scene that host/ builds.
	/// Restart quits and starts the program again on the same data folder.
	/// </summary>
	public class SaveTests
	{
		//////// HELPERS

		private static string PlayerFile(Play Game)
		{
			return Path.Combine(Game.DataDir, "cSaveDataComponent_Player.xml");
		}

		/// <summary>
		/// Rewrites fields of the player's save file (name, value, ...), then restarts: what a
		/// player sees after the time they stand for has passed.
		/// </summary>
		private static void RestartWithSaved(Play Game, params object[] Fields)
		{
			XDocument Saved = XDocument.Load(PlayerFile(Game));
			for (int i = 0; i + 1 < Fields.Length; i += 2)
			{
				Saved.Root.Element(Saved.Root.Name.Namespace + (string)Fields[i]).Value = Convert.ToString(Fields[i + 1], CultureInfo.InvariantCulture);
			}
			Saved.Save(PlayerFile(Game));
			Game.Restart();
		}

		/// <summary>
		/// The gift clock as it stands once the time between gifts has passed.
		/// </summary>
		private static double GiftReady(Play Game)
		{
			return Game.Save.GetTimeOfGiftCollection() - cFreeGiftManager.GetInstance().m_TimeBetweenFreeGifts;
		}

		//////// JOBS

		[Fact]
		public void SettingsAreSavedAndStillThereAtTheNextStart()
		{
			using (Play Game = new Play("GAME_SCREEN_RECORDER", "1"))
			{
				Game.Press("cUIEvents.Start_Settings");
				Game.Press("cUIEvents.Start_Sound");
				Game.Press("cUIEvents.Start_BatterySaving");
				Game.Press("cUIEvents.Start_ReplayKit");
				Assert.Equal("ON", Game.Text("ReplayKit"));
				Assert.Equal("SOUND OFF", Game.Text("Sound"));
				Assert.Equal(30, Application.targetFrameRate);

				Game.Restart();
				Assert.Equal("SOUND OFF", Game.Text("Sound"));
				Assert.Equal(0, cMusic.GetInstance().GetComponent<AudioSource>().volume);
				Assert.True(cStartScreen.GetInstance().m_BatterySaveOn.activeSelf);
				Assert.Equal(30, Application.targetFrameRate);
				Assert.Equal("ON", Game.Text("ReplayKit"));
			}
		}

		[Fact]
		public void ProgressOfARunAndTheSelectionOutliveTheProgram()
		{
			using (Play Game = new Play())
			{
				Game.Hop(3);
				Game.DieAndSeeResults();
				Game.Press("cUIEvents.Back_Action");
				Game.Game.Wait(1);
				// The random character is free: equip it.
				Game.Press("cUIEvents.Start_CharacterSelect");
				Game.Game.Wait(1);
				for (int i = 0; i < 5; ++i)
				{
					Game.Press("cUIEvents.Characters_Right");
				}
				Game.Game.Wait(1);
				Game.Press("cUIEvents.Characters_Equip");
				Game.Game.Wait(1);
				cSaveDataComponent_Player.cSaveDataPlayer Before = Game.Save;
				Assert.Equal(3, Before.GetCoins());

				Game.Restart();
				cSaveDataComponent_Player.cSaveDataPlayer After = Game.Save;
				Assert.Equal("3", Game.Text("Coins"));
				Assert.Equal(5, After.GetSelectedCharacter());
				Assert.Equal(Before.GetCoinsCollected(), After.GetCoinsCollected());
				Assert.Equal(Before.GetTimeOfGiftCollection(), After.GetTimeOfGiftCollection());
				Assert.Equal(Before.GetTimeOfGameFirstRun(), After.GetTimeOfGameFirstRun());
			}
		}

		[Fact]
		public void FirstRunStampsTheGiftClockAndTheGiftWaitsForIt()
		{
			using (Play Game = new Play())
			{
				double Stamp = Game.Save.GetTimeOfGiftCollection();
				Assert.InRange(cUtils.GetTotalSeconds() - Stamp, 0, 60);
				Assert.Equal(Stamp, Game.Save.GetTimeOfGameFirstRun());
				Assert.InRange(cFreeGiftManager.GetInstance().GetTimeToNextFreeGift(), 21500, 21600);

				// Not offered before its time, nor after a restart.
				Game.Restart();
				Assert.Equal(Stamp, Game.Save.GetTimeOfGiftCollection());
				Game.Hop(3);
				Game.DieAndSeeResults();
				Assert.False(Play.Shown("Results_FreeGift"));
			}
		}

		[Theory]
		[InlineData(0, 10, 1)]
		[InlineData(6, 100, 6)]
		public void ReadyGiftIsOfferedOnTheResultsAndPaysItsAmount(int Gift, int Amount, int NextGift)
		{
			using (Play Game = new Play())
			{
				RestartWithSaved(Game, "m_TimeOfGiftCollection", GiftReady(Game), "m_NextFreeGift", Gift);
				Game.Hop(1);
				Game.DieAndSeeResults();
				Assert.True(Play.Shown("Results_FreeGift"));

				Game.Press("cUIEvents.Results_FreeGift");
				Game.WaitFor(eGameState.STATE_GIFT);
				Game.Game.Wait(1);
				int Coins = Game.Save.GetCoins();
				Game.Press("cUIEvents.Gift_Buy");
				Game.Game.Wait(2);
				Assert.Equal(Coins + Amount, Game.Save.GetCoins());
				Assert.Equal(Amount.ToString(), Game.Text("Reward"));
				Assert.Matches("^(06:00:00|05:59:5[0-9]) until next free gift$", Game.Text("NextGift"));
				// Saved at once, with the next gift following.
				XElement Saved = XDocument.Load(PlayerFile(Game)).Root;
				Assert.Equal((Coins + Amount).ToString(), Saved.Element(Saved.Name.Namespace + "m_Coins").Value);
				Assert.Equal(NextGift.ToString(), Saved.Element(Saved.Name.Namespace + "m_NextFreeGift").Value);

				Game.Press("cUIEvents.Gift_Continue");
				Game.WaitFor(eGameState.STATE_DEAD);
				Game.Game.Wait(1);
				Assert.False(Play.Shown("Results_FreeGift"));
				Assert.Equal(Coins + Amount, Game.Save.GetCoins());
			}
		}

		[Fact]
		public void DamagedSaveStartsFromDefaults()
		{
			using (Play Game = new Play())
			{
				Game.Press("cUIEvents.Start_Settings");
				Game.Press("cUIEvents.Start_Sound");
				Game.Hop(3);
				Game.DieAndSeeResults();
				// A write cut short.
				string Saved = File.ReadAllText(PlayerFile(Game));
				File.WriteAllText(PlayerFile(Game), Saved.Substring(0, Saved.Length / 2));

				Game.Restart();
				Assert.Equal(eGameState.STATE_MAIN_MENU, Game.State);
				Assert.Equal("SOUND ON", Game.Text("Sound"));
				Assert.Equal(0, Game.Save.GetCoins());
				// A first run again: the clock is stamped and the file whole once more.
				Assert.InRange(cUtils.GetTotalSeconds() - Game.Save.GetTimeOfGiftCollection(), 0, 60);
				Assert.Contains("</cSaveDataComponent_Player.cSaveDataPlayer>", File.ReadAllText(PlayerFile(Game)));
			}
		}

		[Fact]
		public void DeletingTheSaveGoesBackToDefaults()
		{
			using (Play Game = new Play())
			{
				Game.Press("cUIEvents.Start_Settings");
				Game.Press("cUIEvents.Start_Sound");
				Game.Hop(3);
				Game.DieAndSeeResults();
				Assert.Equal(3, Game.Save.GetCoins());

				// No button deletes a save; the manager does it for whoever asks.
				cSaveDataManager.GetInstance().DeleteSave();
				Game.Restart();
				Assert.Equal("SOUND ON", Game.Text("Sound"));
				Assert.Equal(0, Game.Save.GetCoins());
				Assert.Equal(0, Game.Save.GetCoinsCollected());
			}
		}
	}
}
