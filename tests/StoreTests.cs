/*
 * Drives the character-select, purchase, loan, suggested-purchase and gatcha flows through UI
 * presses on a Play session. After each step it checks screen text, game state, save data and
 * ownership. The helpers build on each other: OpenCard navigates from the main menu, BuyClara
 * wraps one paid buy press around OpenCard, Run ends a run and returns to the menu, and Borrow
 * chains runs until the loan offer appears. Each test owns its Play inside a using block, and
 * Restart is how persistence through Game.Save is checked. SoomlaStore.TestMarketPurchasesPay is
 * static, shared state that decides whether a buy press pays.
 */
using System.Collections.Generic;
using Soomla.Store;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Character select, the store, the gatcha, loans and suggested purchases, played
	/// through the scene that host/ builds. Characters: 0 Explorer (free), 1 Clara, 2 Wizard,
	/// 3 Ninja (store), 4 Luna (special), 5 Random.
	/// </summary>
	public class StoreTests
	{
		//////// HELPERS

		private static bool Owned(int ID)
		{
			// Ids follow the card order in the class summary, so id 0 is the free Explorer, which
			// every test expects to be unlocked.
			return cPlayerManager.GetInstance().GetPlayer(ID).GetComponent<cPlayer>().IsUnlocked();
		}

		private static string Playing
		{
			// The controller's current player shows which character a run actually uses, including
			// a loaned one that is not unlocked.
			get { return cPlayerController.GetInstance().GetPlayer().m_PlayerName; }
		}

		/// <summary>
		/// From the main menu, opens character select and scrolls right to the given card.
		/// </summary>
		private static void OpenCard(Play Game, int Index)
		{
			Game.Press("cUIEvents.Start_CharacterSelect");
			Game.Game.Wait(1);
			// Index presses from the first card land on that card: 0 stays on Explorer, 1 reaches
			// Clara and 4 reaches Luna.
			for (int i = 0; i < Index; ++i)
			{
				Game.Press("cUIEvents.Characters_Right");
			}
			// The carousel needs a moment to settle before card text is read.
			Game.Game.Wait(1);
		}

		/// <summary>
		/// From the main menu, buys Clara with the billing stand-in set to pay, up to the share screen.
		/// </summary>
		private static void BuyClara(Play Game)
		{
			OpenCard(Game, 1);
			// The flag is set for the single buy press and cleared right after, so later presses
			// in the caller stay unpaid; callers then expect the share screen.
			SoomlaStore.TestMarketPurchasesPay = true;
			Game.Press("cUIEvents.Characters_Buy");
			SoomlaStore.TestMarketPurchasesPay = false;
			Game.Game.Wait(1);
		}

		/// <summary>
		/// A run that ends on the results screen, then back to the main menu.
		/// </summary>
		private static void Run(Play Game)
		{
			Game.DieAndSeeResults();
			// Back from results returns to the main menu, so calls can repeat back to back and
			// each one counts as a run.
			Game.Press("cUIEvents.Back_Action");
			Game.Game.Wait(1);
		}

		/// <summary>
		/// Three runs bring the loan offer; takes the first character offered. Returns its id.
		/// </summary>
		private static int Borrow(Play Game)
		{
			Run(Game);
			Run(Game);
			// The third run stays on the results screen without pressing Back, because that is
			// where the loan offer is shown.
			Game.DieAndSeeResults();
			Assert.True(Play.Shown("Results_LoanCharacter"));
			// Index 0 picks the first offered character; the id then comes from the save rather
			// than from the screen.
			Game.Press("cUIEvents.Results_LoanCharacter", 0);
			Game.Game.Wait(1);
			return Game.Save.GetLoanedCharacter();
		}

		//////// JOBS

		[Fact]
		public void CarouselShowsNameCounterOwnedPriceAndButtons()
		{
			using (Play Game = new Play())
			{
				OpenCard(Game, 0);
				// Count is position and total joined by a backslash, written escaped in C#; Owned
				// counts owned characters, 1 at the start and 2 after buying Clara.
				Assert.Equal(new[] { "Explorer", "1\\6", "1" }, new[] { Game.Text("Name"), Game.Text("Count"), Game.Text("Owned") });
				Assert.True(Play.Shown("Characters_Equip") && Play.Shown("Characters_Right"));
				Assert.False(Play.Shown("Characters_Left") || Play.Shown("Characters_Buy"));

				// A store character: locked, with its catalogue price.
				Game.Press("cUIEvents.Characters_Right");
				Game.Game.Wait(1);
				Assert.Equal(new[] { "Clara", "2\\6", "£1.99" }, new[] { Game.Text("Name"), Game.Text("Count"), Game.Text("Price") });
				Assert.True(Play.Shown("Characters_Buy") && Play.Shown("Characters_Left"));
				Assert.False(Play.Shown("Characters_Equip") || Play.Shown("Characters_SpecialPurchase"));

				// The special character has its own offer; the last card has no right arrow.
				Game.Press("cUIEvents.Characters_Right");
				Game.Press("cUIEvents.Characters_Right");
				Game.Press("cUIEvents.Characters_Right");
				Game.Game.Wait(1);
				Assert.Equal("Luna", Game.Text("Name"));
				Assert.True(Play.Shown("Characters_SpecialPurchase"));
				Assert.False(Play.Shown("Characters_Buy"));
				Game.Press("cUIEvents.Characters_Right");
				Game.Game.Wait(1);
				Assert.Equal(new[] { "Random", "6\\6" }, new[] { Game.Text("Name"), Game.Text("Count") });
				Assert.False(Play.Shown("Characters_Right"));
			}
		}

		[Fact]
		public void ASwipeDragsTheCarouselOntoTheNextCard()
		{
			using (Play Game = new Play())
			{
				OpenCard(Game, 0);
				Game.Game.Swipe("left");
				Game.Game.Wait(2);
				Assert.Equal(new[] { "Clara", "2\\6" }, new[] { Game.Text("Name"), Game.Text("Count") });
				// Six cards leave five gaps, so each step moves the normalized position by 1/5;
				// Clara at index 1 sits at 0.2, checked to three decimals.
				Assert.Equal(0.2f, cCharacterSelectScreen.GetInstance().GetComponent<UnityEngine.UI.ScrollRect>().horizontalNormalizedPosition, 3);
				Game.Game.Swipe("right");
				Game.Game.Wait(2);
				Assert.Equal("Explorer", Game.Text("Name"));
			}
		}

		[Fact]
		public void UnpaidPurchaseLeavesTheCharacterLockedWithItsPrice()
		{
			using (Play Game = new Play())
			{
				OpenCard(Game, 1);
				Game.Press("cUIEvents.Characters_Buy");
				Game.Game.Wait(1);
				// With payment off, the store logs a cancellation and nothing changes: still on
				// character select, price shown, still locked, no coins.
				Assert.Contains("[store] buy Clara (br_clara) for 1.99: cancelled, not paid", Game.Printed);
				Assert.Equal(eGameState.STATE_CHARACTER_SELECT, Game.State);
				Assert.Equal("£1.99", Game.Text("Price"));
				Assert.True(Play.Shown("Characters_Buy"));
				Assert.False(Owned(1));
				Assert.Equal(0, Game.Save.GetCoins());
			}
		}

		[Fact]
		public void PaidPurchaseUnlocksPaysTheBonusSharesAndSurvivesARestart()
		{
			using (Play Game = new Play())
			{
				BuyClara(Game);
				Assert.Equal(eGameState.STATE_SHARE, Game.State);
				Assert.Equal("Clara", Game.Text("Name"));
				// A paid store character grants a 100-coin bonus on top of the unlock.
				Assert.Equal(100, Game.Save.GetCoins());
				// Continue goes back to character select, on the bought character.
				Game.Press("cUIEvents.Back_Action");
				Game.Game.Wait(1);
				Assert.Equal(new[] { "Clara", "2" }, new[] { Game.Text("Name"), Game.Text("Owned") });
				Assert.True(Play.Shown("Characters_Equip"));

				// Restart reloads from the save, so ownership and coins must both persist; Wizard
				// stays locked to show only the bought id was unlocked.
				Game.Restart();
				Assert.True(Owned(1));
				Assert.False(Owned(2));
				Assert.Equal(100, Game.Save.GetCoins());
			}
		}

		[Fact]
		public void EquippingAnOwnedCharacterIsUsedNextRunAndSaved()
		{
			using (Play Game = new Play())
			{
				BuyClara(Game);
				Game.Press("cUIEvents.Back_Action");
				Game.Game.Wait(1);
				Game.Press("cUIEvents.Characters_Equip");
				Game.Game.Wait(1);
				Assert.Equal(eGameState.STATE_MAIN_MENU, Game.State);
				// Hop starts a run, which is when the equipped character becomes the controller's
				// player.
				Game.Hop(1);
				Assert.Equal("Clara", Playing);

				Game.Restart();
				Assert.Equal(1, Game.Save.GetSelectedCharacter());
				Assert.Equal("Clara", Playing);
			}
		}

		[Fact]
		public void SharePlayEquipsTheNewCharacter()
		{
			using (Play Game = new Play())
			{
				BuyClara(Game);
				// Share_Play equips and saves the new character straight from the share screen,
				// without returning to character select.
				Game.Press("cUIEvents.Share_Play");
				Game.Game.Wait(1);
				Assert.Equal(eGameState.STATE_MAIN_MENU, Game.State);
				Assert.Equal("Clara", Playing);
				Assert.Equal(1, Game.Save.GetSelectedCharacter());
			}
		}

		[Fact]
		public void SpecialOfferShowsLunaAndBuysHer()
		{
			using (Play Game = new Play())
			{
				OpenCard(Game, 4);
				Game.Press("cUIEvents.Characters_SpecialPurchase");
				Game.Game.Wait(1);
				Assert.Equal(eGameState.STATE_SPECIAL_PURCHASE, Game.State);
				Assert.Equal(new[] { "Luna", "£1.99" }, new[] { Game.Text("Name"), Game.Text("Price") });

				// The first press is unpaid and has no wait; the offer stays on its price and Luna
				// stays locked.
				Game.Press("cUIEvents.SpecialPurchase_Buy");
				Assert.Equal("£1.99", Game.Text("Price"));
				Assert.False(Owned(4));

				SoomlaStore.TestMarketPurchasesPay = true;
				Game.Press("cUIEvents.SpecialPurchase_Buy");
				Game.Game.Wait(1);
				Assert.Equal(eGameState.STATE_SHARE, Game.State);
				Assert.True(Owned(4));
				// The special character pays 500 coins against the store characters' 100.
				Assert.Equal(500, Game.Save.GetCoins());
			}
		}

		[Fact]
		public void RestorePurchasesChangesNothing()
		{
			using (Play Game = new Play())
			{
				BuyClara(Game);
				Game.Press("cUIEvents.Back_Action");
				Game.Game.Wait(1);
				// Two Backs go from share to character select, then to the main menu, where
				// restore is offered.
				Game.Press("cUIEvents.Back_Action");
				Game.Game.Wait(1);
				Game.Press("cUIEvents.Start_RestorePurchases");
				Assert.Contains("[store] restore purchases: nothing to restore", Game.Printed);
				Assert.Equal(new[] { true, true, false, false, false }, new[] { Owned(0), Owned(1), Owned(2), Owned(3), Owned(4) });
				Assert.Equal(100, Game.Save.GetCoins());
			}
		}

		[Fact]
		public void ALoanPlaysALockedCharacterForItsRunsThenEnds()
		{
			using (Play Game = new Play())
			{
				int Loaned = Borrow(Game);
				string Name = cPlayerManager.GetInstance().GetPlayer(Loaned).GetComponent<cPlayer>().m_PlayerName;
				// Explorer is always owned, so any loan must be a locked id above 0; 0 in the save
				// means no loan.
				Assert.True(Loaned > 0 && !Owned(Loaned));
				// The loan lasts three runs: each run starts as the borrowed character, and after
				// the third the save clears it and play falls back to Explorer without unlocking
				// it.
				for (int Runs = 1; Runs <= 3; ++Runs)
				{
					Assert.Equal(Name, Playing);
					Run(Game);
				}
				Assert.Equal(0, Game.Save.GetLoanedCharacter());
				Assert.Equal("Explorer", Playing);
				Assert.False(Owned(Loaned));
			}
		}

		[Fact]
		public void ALoanPlayIsSavedAsTheRunStarts()
		{
			using (Play Game = new Play())
			{
				Borrow(Game);
				// The run is started but not finished before Restart, so a saved count of 1 shows
				// the play is written when the run starts.
				Game.Hop(1);
				Game.Restart();
				Assert.Equal(1, Game.Save.GetLoanedCharacterPlays());
			}
		}

		[Fact]
		public void TheLoanBannerBuysTheBorrowedCharacter()
		{
			using (Play Game = new Play())
			{
				int Loaned = Borrow(Game);
				Game.DieAndSeeResults();
				// Coins are read on the results screen before buying, so the sum below counts only
				// the purchase.
				int Coins = Game.Save.GetCoins();
				Assert.Equal(new[] { "£1.99", "50" }, new[] { Game.Text("Price"), Game.Text("LoanReward") });
				Game.Press("cUIEvents.Results_LoanPurchase");
				Assert.Equal("£1.99", Game.Text("Price"));

				SoomlaStore.TestMarketPurchasesPay = true;
				Game.Press("cUIEvents.Results_LoanPurchase");
				Game.Game.Wait(1);
				Assert.Equal(eGameState.STATE_SHARE, Game.State);
				Assert.True(Owned(Loaned));
				Assert.Equal(0, Game.Save.GetLoanedCharacter());
				// The loan reward and the purchase bonus.
				Assert.Equal(Coins + 50 + 100, Game.Save.GetCoins());
				// Continue goes back to the results, which now say PLAY.
				Game.Press("cUIEvents.Back_Action");
				Game.Game.Wait(1);
				// Back after this purchase returns to the results screen (STATE_DEAD), not the
				// main menu.
				Assert.Equal(eGameState.STATE_DEAD, Game.State);
			}
		}

		[Fact]
		public void TheSuggestedPurchaseBannerBuysTheCharacter()
		{
			using (Play Game = new Play())
			{
				// Run 2 offers a video and run 3 loans; the suggestion waits its turn.
				for (int Runs = 1; Runs <= 4; ++Runs)
				{
					// Four full runs go by; the fifth results screen below carries the suggestion.
					Run(Game);
				}
				Game.DieAndSeeResults();
				Assert.True(Play.Shown("Results_SuggestedPurchase"));
				// The suggested name is read from the banner and then checked against the share
				// screen and the store log.
				string Name = Game.Text("Name");
				Assert.Equal("£1.99", Game.Text("Price"));

				SoomlaStore.TestMarketPurchasesPay = true;
				Game.Press("cUIEvents.Results_SuggestedPurchase");
				Game.Game.Wait(1);
				Assert.Equal(eGameState.STATE_SHARE, Game.State);
				Assert.Equal(Name, Game.Text("Name"));
				Assert.Contains("[store] buy " + Name, Game.Printed);
				Game.Press("cUIEvents.Back_Action");
				Game.Game.Wait(1);
				Assert.Equal(eGameState.STATE_DEAD, Game.State);
			}
		}

		[Fact]
		public void TheGatchaTakesItsPriceAndUnlocksOrSaysTryAgain()
		{
			using (Play Game = new Play())
			{
				// Not offered while the coins fall short of its price.
				Game.DieAndSeeResults();
				// The first results come with zero coins, below the gatcha price, so no offer is
				// shown.
				Assert.False(Play.Shown("Results_Gatcha"));
				Game.Press("cUIEvents.Back_Action");
				Game.Game.Wait(1);
				// The offer wall pays 25 coins a time.
				for (int i = 0; i < 16; ++i)
				{
					// Sixteen presses at 25 coins give 400, enough for four pulls at 100 even if
					// the runs earned nothing.
					Game.Press("cUIEvents.Start_FreeCoins");
				}
				Game.DieAndSeeResults();
				Game.Press("cUIEvents.Results_Gatcha");
				Game.Game.Wait(1);
				Assert.Equal(eGameState.STATE_GATCHA, Game.State);

				// Three characters can be won, so the fourth pull at the latest finds one owned.
				List<string> Won = new List<string>();
				string Reward = null;
				// Pulls stop at the first Try Again or after four; only the first uses Gatcha_Buy,
				// later ones Gatcha_PostBuy from the result screen.
				for (int Pulls = 0; Pulls < 4 && Reward != "Try Again"; ++Pulls)
				{
					int Coins = Game.Save.GetCoins();
					Game.Press(Pulls == 0 ? "cUIEvents.Gatcha_Buy" : "cUIEvents.Gatcha_PostBuy");
					Game.Game.Wait(4);
					// Every pull costs 100 coins, whether it wins or repeats.
					Assert.Equal(Coins - 100, Game.Save.GetCoins());
					Reward = Game.Text("Reward");
					string Name = Game.Text("Name");
					Assert.Equal(Won.Contains(Name) ? "Try Again" : "You've Won!", Reward);
					// The repeated name is added too, so the list ends with the duplicate.
					Won.Add(Name);
				}
				Assert.Equal("Try Again", Reward);
				// Won holds each distinct prize plus the final repeat, so its count is one more
				// than GetCharactersOwned(true).
				Assert.Equal(Won.Count, cPlayerManager.GetInstance().GetCharactersOwned(true) + 1);

				// Play as the prize.
				Game.Press("cUIEvents.Gatcha_PostPlay");
				Game.Game.Wait(1);
				// The last drawn name is the repeated, already-owned character, and PostPlay plays
				// as that one.
				Assert.Equal(Won[Won.Count - 1], Playing);
			}
		}
	}
}
