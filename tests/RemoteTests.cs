using System;
using System.IO;
using Notifications;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Remote settings, the message screen, rate-me and notification permission.
	/// </summary>
	public class RemoteTests : IDisposable
	{
		// The folder GAME_REMOTE_DATA names, standing in for the server.
		private readonly string m_Remote = Path.Combine(Path.GetTempPath(), "game-remote-" + Guid.NewGuid().ToString("N"));

		public RemoteTests()
		{
			Directory.CreateDirectory(m_Remote);
		}

		public void Dispose()
		{
			Directory.Delete(m_Remote, true);
		}

		private void Serve(string Name, string Xml)
		{
			File.WriteAllText(Path.Combine(m_Remote, Name + ".xml"), Xml);
		}

		private static string Message(int Id, string URL)
		{
			return "<RemoteData><Message><Id>" + Id + "</Id><Title>News</Title><Text>A new character is out.</Text>" +
				(URL == null ? "" : "<URL>" + URL + "</URL>") + "</Message></RemoteData>";
		}

		// The clock moves on: every time the game has saved lies that much further back.
		private static void LetTimePass(int Seconds)
		{
			foreach (string Key in new[] { "RateMe_FirstPlayedTime", "RateMe_TimeLastAsked", "br_notification_last_ask" })
			{
				if (PlayerPrefs.HasKey(Key))
				{
					PlayerPrefs.SetInt(Key, PlayerPrefs.GetInt(Key) - Seconds);
				}
			}
		}

		// Whether a button (an object named after the method it calls) is on screen.
		private static void BackToMenu(Play Game)
		{
			Game.Press("cUIEvents.Back_Action");
			Game.WaitFor(eGameState.STATE_MAIN_MENU);
		}

		[Fact]
		public void RemoteMessageShowsOnceAndYesOpensItsLink()
		{
			Serve("Message", Message(1, "https://example.com/news"));
			using (Play Game = new Play("GAME_REMOTE_DATA", m_Remote))
			{
				Assert.Equal(eGameState.STATE_MESSAGE, Game.State);
				Assert.Equal("News", Game.Text("Title"));
				Assert.Equal("A new character is out.", Game.Text("Message"));
				Assert.False(cMessageScreen.GetInstance().m_OK.activeSelf);
				Game.Press("cUIEvents.Message_Yes");
				Assert.Contains("[open link] https://example.com/news", Game.Printed);
				Game.WaitFor(eGameState.STATE_MAIN_MENU);
				Game.Restart();
				Assert.Equal(eGameState.STATE_MAIN_MENU, Game.State);
			}
		}

		// Without a link only OK is offered; a message with a new Id is shown again.
		[Fact]
		public void MessageWithoutLinkOffersOKAndANewMessageShowsAgain()
		{
			Serve("Message", Message(1, null));
			using (Play Game = new Play("GAME_REMOTE_DATA", m_Remote))
			{
				Assert.Equal(eGameState.STATE_MESSAGE, Game.State);
				Assert.True(cMessageScreen.GetInstance().m_OK.activeSelf);
				Assert.False(Play.Shown("Message_Yes"));
				BackToMenu(Game);
				Serve("Message", Message(2, "https://example.com/sale"));
				Game.Restart();
				Assert.Equal(eGameState.STATE_MESSAGE, Game.State);
				Assert.True(Play.Shown("Message_Yes"));
			}
		}

		// The run on which the first video offer and the first loan offer show, and the
		// reward the loan banner then offers for buying the loaned character.
		[Theory]
		[InlineData(null, 2, 3, "50")]
		[InlineData("", 2, 3, "50")]
		[InlineData("<RemoteData><Tuning><LoanPurchaseReward>150</LoanPurch", 2, 3, "50")]
		[InlineData("<RemoteData><Tuning><RunsBetweenVideoAdPreWatch>3</RunsBetweenVideoAdPreWatch>" +
			"<RunsBetweenLoanCharacter>4</RunsBetweenLoanCharacter><LoanPurchaseReward>150</LoanPurchaseReward></Tuning></RemoteData>", 3, 4, "150")]
		public void RemoteTuningChangesOffersAndLoanReward(string Tuning, int VideoRun, int LoanRun, string Reward)
		{
			if (!string.IsNullOrEmpty(Tuning))
			{
				Serve("Tuning", Tuning);
			}
			using (Play Game = Tuning == null ? new Play() : new Play("GAME_REMOTE_DATA", m_Remote))
			{
				int FirstVideo = 0;
				int Run = 0;
				while (!Play.Shown("Results_LoanCharacter") && Run < 6)
				{
					if (Run > 0)
					{
						BackToMenu(Game);
					}
					Game.DieAndSeeResults();
					++Run;
					if (FirstVideo == 0 && Play.Shown("Results_VideoAd"))
					{
						FirstVideo = Run;
					}
				}
				Assert.Equal(VideoRun, FirstVideo);
				Assert.Equal(LoanRun, Run);
				// Taking the loan goes back to the main menu on the loaned character.
				Game.Press("cUIEvents.Results_LoanCharacter", 0);
				Game.WaitFor(eGameState.STATE_MAIN_MENU);
				Game.DieAndSeeResults();
				Assert.Equal(Reward, Game.Text("LoanReward"));
			}
		}

		[Fact]
		public void RateButtonOpensTheStoreAndStopsThePrompts()
		{
			using (Play Game = new Play())
			{
				Game.DieAndSeeResults();
				for (int Run = 1; !Play.Shown("Results_Rate") && Run < 10; ++Run)
				{
					BackToMenu(Game);
					Game.DieAndSeeResults();
				}
				Game.Press("cUIEvents.Results_Rate");
				Assert.Contains("[open link] market://details?id=", Game.Printed);
				// Ten minutes on, the third session would prompt, but the rating is recorded.
				LetTimePass(11 * 60);
				Game.Restart();
				Game.Restart();
				Assert.Equal(0, Game.Count("[rate me]"));
			}
		}

		[Fact]
		public void RatePromptFromTheThirdSessionAfterTenMinutes()
		{
			using (Play Game = new Play())
			{
				LetTimePass(11 * 60);
				Game.Restart();
				Assert.Equal(0, Game.Count("[rate me]"));
				Game.Restart();
				Assert.Equal(1, Game.Count("[rate me]"));
			}
		}

		// Not before ten minutes, and then again only a day after the last prompt.
		[Fact]
		public void RatePromptWaitsForTimeBetweenRequests()
		{
			using (Play Game = new Play())
			{
				LetTimePass(9 * 60);
				Game.Restart();
				Game.Restart();
				Assert.Equal(0, Game.Count("[rate me]"));
				LetTimePass(2 * 60);
				Game.Restart();
				Assert.Equal(1, Game.Count("[rate me]"));
				LetTimePass(23 * 3600);
				Game.Restart();
				Assert.Equal(1, Game.Count("[rate me]"));
				LetTimePass(3600);
				Game.Restart();
				Assert.Equal(2, Game.Count("[rate me]"));
			}
		}

		// Asked on the first results screen only; this game's rules refuse the later
		// requests, after 36 hours too.
		[Fact]
		public void FirstResultsScreenAsksForNotificationPermission()
		{
			using (Play Game = new Play())
			{
				Game.DieAndSeeResults();
				Assert.Equal(1, Game.Count("[notification permission]"));
				BackToMenu(Game);
				Game.DieAndSeeResults();
				LetTimePass(37 * 3600);
				Game.Restart();
				Game.DieAndSeeResults();
				Assert.Equal(1, Game.Count("[notification"));
			}
		}

		[Fact]
		public void PermissionButtonsRecordTheAnswer()
		{
			using (Play Game = new Play())
			{
				Game.DieAndSeeResults();
				Game.Press("cLocalNotificationButtonResponder.DoAcceptNotifications");
				Game.Restart();
				Assert.True(LocalNotifications.IsPermissionGranted());
				Game.DieAndSeeResults();
				Game.Press("cLocalNotificationButtonResponder.DontAcceptNotifications");
				Game.Restart();
				Assert.False(LocalNotifications.IsPermissionGranted());
			}
		}
	}
}
