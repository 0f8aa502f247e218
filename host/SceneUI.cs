using System.Collections.Generic;
using ElneRex;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
// SceneUI.Build would hide the helper class of the same name.

namespace Host
{
	/// <summary>
	/// The user interface's templates, as the screen prefabs would hold them: the twelve screens,
	/// the coin reward popup and the screen effects canvas. UI space is in pixels with (0, 0) at
	/// the centre of the 1080x1920 screen. Buttons are named after the cUIEvents method they call.
	/// </summary>
	public static class SceneUI
	{
		public static void Build(cUserInterface UI)
		{
			// In cUserInterface.eScreens order.
			UI.m_ScreenTemplates = new List<GameObject>
			{
				SplashScreen(),
				StartScreen(),
				CreditsScreen(),
				CharacterSelectScreen(),
				SpecialPurchaseScreen(),
				InGameScreen(),
				PauseScreen(),
				ResultsScreen(),
				GatchaScreen(),
				GiftScreen(),
				ShareScreen(),
				MessageScreen()
			};
			// In cUserInterface.ePopups order.
			UI.m_PopupTemplates = new List<GameObject> { CoinRewardPopup() };

			UI.m_ScreenEffectsTemplate = CanvasRoot("ScreenEffects");
			UI.m_ScreenEffectsTemplate.AddComponent<cScreenEffects>();
		}

		private static GameObject SplashScreen()
		{
			// No exit animation: the splash leaves at once, and frees its images as it goes.
			GameObject Root = ScreenRoot<cScreen>("SplashScreen", null).gameObject;
			Image Background = Icon("Background", Root);
			Image Logo = Icon("Logo", Root);
			Background.sprite = new Sprite();
			Logo.sprite = new Sprite();
			Root.AddComponent<cUnloadSplashScreen>().m_ImagesToUnload = new Image[] { Background, Logo };
			return Root;
		}

		private static GameObject StartScreen()
		{
			cStartScreen Start = ScreenRoot<cStartScreen>("StartScreen");
			GameObject Root = Start.gameObject;
			Start.m_Coins = Make.Text("Coins", Root);
			Start.m_FreeCoinsButton = Button("Start_FreeCoins", Root);
			Button("Start_CharacterSelect", Root);

			// The settings panel slides in and out on its own animator.
			GameObject Settings = Make.UINode("Settings", Root, 540, 1200);
			Settings.AddComponent<Animator>();
			Make.Button<cUIEvents>("Start_Settings", Root).m_OptionalObject = Settings;

			GameObject Sound = Button("Start_Sound", Settings);
			Start.m_SoundOn = Icon("SoundOn", Sound).gameObject;
			Start.m_SoundOff = Icon("SoundOff", Sound).gameObject;
			Start.m_SoundText = Make.Text("Sound", Sound);

			GameObject Battery = Button("Start_BatterySaving", Settings);
			Start.m_BatterySaveOn = Icon("BatterySaveOn", Battery).gameObject;
			Start.m_BatterySaveOff = Icon("BatterySaveOff", Battery).gameObject;

			Start.m_ReplayKitButton = Button("Start_ReplayKit", Settings);
			Start.m_ReplayKitText = Make.Text("ReplayKit", Start.m_ReplayKitButton);

			Button("Start_RestorePurchases", Settings);
			Button("Start_Credits", Settings);
			return Root;
		}

		private static GameObject CreditsScreen()
		{
			cCreditsScreen Credits = ScreenRoot<cCreditsScreen>("CreditsScreen");
			Credits.m_Version = Make.Text("Version", Credits.gameObject);
			Button("Back_Action", Credits.gameObject);
			return Credits.gameObject;
		}

		private static GameObject CharacterSelectScreen()
		{
			GameObject Root = ScreenRoot<cScreen>("CharacterSelectScreen").gameObject;

			// The carousel is a scroll view; its content gets one card per character.
			GameObject Carousel = Make.UINode("Carousel", Root, 1080, 1920);
			cCharacterSelectScreen Select = Carousel.AddComponent<cCharacterSelectScreen>();
			// A swipe settles on the next card: the coast dies away fast and the snap starts below
			// 2000 pixels a second.
			Select.m_StartSnapSpeed = 2000;
			Select.m_RotationSpeed = 90;
			Select.m_RotationDelay = 1;

			// The content starts at the view's left edge, so the card scrolled to sits at x 0.
			GameObject Viewport = Make.UINode("Viewport", Carousel, 1080, 1920);
			Select.m_CharacterContainer = Make.UINode("Characters", Viewport, 1080, 600);
			ScrollRect Scroll = Carousel.AddComponent<ScrollRect>();
			Scroll.content = (RectTransform)Select.m_CharacterContainer.transform;
			Scroll.decelerationRate = 0.001f;
			EventTrigger Drag = Carousel.AddComponent<EventTrigger>();
			Drag.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.Drag, target = Select, methodName = "OnDrag" });
			Drag.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.EndDrag, target = Select, methodName = "DragEnd" });

			GameObject Card = Make.Prefab("CharacterCard", true);
			((RectTransform)Card.transform).sizeDelta = new Vector2(300, 600);
			Card.AddComponent<Image>();
			Select.m_CharacterTemplate = Card;

			GameObject Panel = Make.UINode("Panel", Root, 540, 1920);
			Select.m_Panel = Panel;
			Select.m_CharacterName = Make.Text("Name", Panel);
			Select.m_CharacterCount = Make.Text("Count", Panel);
			Select.m_CharacterOwned = Make.Text("Owned", Panel);
			Select.m_LeftButton = Button("Characters_Left", Panel);
			Select.m_RightButton = Button("Characters_Right", Panel);
			Select.m_SelectButton = Button("Characters_Equip", Panel);
			Select.m_PurchaseButton = Button("Characters_Buy", Panel);
			Select.m_CharacterPrice = Make.Text("Price", Select.m_PurchaseButton);
			Select.m_SpecialPurchaseButton = Button("Characters_SpecialPurchase", Panel);
			Select.m_DevCharacter = Make.Text("DevCharacter", Panel, "UNAVAILABLE").gameObject;
			Button("Back_Action", Panel);
			return Root;
		}

		private static GameObject SpecialPurchaseScreen()
		{
			cSpecialPurchaseScreen Special = ScreenRoot<cSpecialPurchaseScreen>("SpecialPurchaseScreen");
			GameObject Root = Special.gameObject;
			Special.m_PlayerNode = Display("Character", Root);
			Special.m_PlayerName = Make.Text("Name", Root);
			Special.m_BuyButton = Button("SpecialPurchase_Buy", Root);
			Special.m_PriceText = Make.Text("Price", Special.m_BuyButton);
			Button("Back_Action", Root);
			return Root;
		}

		private static GameObject InGameScreen()
		{
			cInGameScreen InGame = ScreenRoot<cInGameScreen>("InGameScreen");
			GameObject Root = InGame.gameObject;
			InGame.m_Score = Make.Text("Score", Root);
			InGame.m_Coins = Make.Text("Coins", Root);
			InGame.m_Set = Make.Text("Set", Root);
			// Pause.
			InGame.m_PauseButton = Button("Back_Action", Root);
			return Root;
		}

		private static GameObject PauseScreen()
		{
			cPauseScreen Pause = ScreenRoot<cPauseScreen>("PauseScreen");
			GameObject Root = Pause.gameObject;
			Pause.m_PausedText = Make.Text("Paused", Root, "PAUSED");
			Pause.m_CountdownText = Make.Text("Countdown", Root);
			// Resume.
			Button("Back_Action", Root);
			return Root;
		}

		private static GameObject ResultsScreen()
		{
			cResultsScreen Results = ScreenRoot<cResultsScreen>("ResultsScreen");
			GameObject Root = Results.gameObject;
			Results.m_RateGameChance = 0.5f;
			Results.m_TimeBetweenNotificationRequests = 129600;
			Results.m_TestLoanCharacters = false;
			Results.m_TestSuggestedPurchase = false;

			Results.m_GameOver = Make.Text("GameOver", Root);
			Results.m_Score = Make.Text("Score", Root);
			Results.m_BestScore = Make.Text("BestScore", Root);
			CoinSpaff(Root);

			// Offer banners: Refresh shows up to three of them, stacked about the middle.
			GameObject Banners = Make.UINode("Banners", Root, 1080, 600);
			Results.m_LoanPurchase = LoanPurchaseBanner(Banners);
			Results.m_LoanCharacters = LoanCharactersBanner(Banners);
			Results.m_SuggestedPurchase = SuggestedPurchaseBanner("SuggestedPurchase", Banners);
			Results.m_SpecialPurchase = SuggestedPurchaseBanner("SpecialPurchase", Banners);
			Results.m_VideoAds = Button("Results_VideoAd", Banners);
			Results.m_VideoRewardText = Make.Text("VideoReward", Results.m_VideoAds);
			Results.m_VideoAdsLoading = Make.UINode("VideoAdsLoading", Banners, 1080, 140);
			Results.m_VideoAdsLoading.AddComponent<cTextTyper>().m_text = Make.Text("Loading", Results.m_VideoAdsLoading, "LOADING...");
			Results.m_FreeGift = Button("Results_FreeGift", Banners);
			Results.m_Gatcha = Button("Results_Gatcha", Banners);
			Results.m_RateGame = Button("Results_Rate", Banners);
			Results.m_CoinsLeft = Make.UINode("CoinsLeft", Banners, 1080, 140);
			Results.m_CoinsLeftText = Make.Text("CoinsLeft", Results.m_CoinsLeft);
			Results.m_CoinsLeftTextAmount = Make.Text("CoinsLeftAmount", Results.m_CoinsLeft);
			Results.m_TimeLeft = Make.UINode("TimeLeft", Banners, 1080, 140);
			Results.m_TimeLeftText = Make.Text("TimeLeft", Results.m_TimeLeft);

			// Back_Action leaves for the main menu.
			Results.m_BottomButtonsShare = Row("BottomButtons", Root, "Results_Share", "Results_Leaderboards", "Results_Achievements", "Back_Action");
			Results.m_BottomButtonsNoShare = Row("BottomButtonsNoShare", Root, "Results_Leaderboards", "Results_Achievements", "Back_Action");

			// The player's answer to the notification permission that the first visit asks for.
			GameObject Notifications = Make.UINode("Notifications", Root, 540, 200);
			Make.Button<cLocalNotificationButtonResponder>("DoAcceptNotifications", Notifications);
			Make.Button<cLocalNotificationButtonResponder>("DontAcceptNotifications", Notifications);
			return Root;
		}

		private static GameObject LoanPurchaseBanner(GameObject Parent)
		{
			GameObject Banner = Make.UINode("LoanPurchase", Parent, 1080, 440);
			cLoanPurchase Loan = Banner.AddComponent<cLoanPurchase>();
			Loan.m_FlashTime = 0.5f;
			Loan.m_PlayerNode = Display("Character", Banner);
			Loan.m_PlayerName = Make.Text("Name", Banner);
			Loan.m_BuyButton = Button("Results_LoanPurchase", Banner);
			Loan.m_PriceText = Make.Text("Price", Loan.m_BuyButton);
			// The reward's first child is the coin that blinks on the last loaned play.
			Loan.m_RewardText = Make.Text("LoanReward", Banner);
			Icon("RewardCoin", Loan.m_RewardText.gameObject);
			return Banner;
		}

		private static GameObject LoanCharactersBanner(GameObject Parent)
		{
			GameObject Banner = Make.UINode("LoanCharacters", Parent, 1080, 440);
			cLoanCharacters Loans = Banner.AddComponent<cLoanCharacters>();
			Loans.m_CharacterNodes = new List<GameObject>();
			Loans.m_Buttons = new List<GameObject>();
			for (int i = 0; i < 3; ++i)
			{
				Loans.m_CharacterNodes.Add(Display("Character" + i, Banner));
				// Each button's click passes its slot, 0 to 2.
				Loans.m_Buttons.Add(Button("Results_LoanCharacter", Banner));
			}
			return Banner;
		}

		private static GameObject SuggestedPurchaseBanner(string Name, GameObject Parent)
		{
			GameObject Banner = Make.UINode(Name, Parent, 1080, 440);
			cSuggestedPurchase Offer = Banner.AddComponent<cSuggestedPurchase>();
			Offer.m_PlayerNode = Display("Character", Banner);
			Offer.m_PlayerName = Make.Text("Name", Banner);
			Offer.m_BuyButton = Button("Results_SuggestedPurchase", Banner);
			Offer.m_PriceText = Make.Text("Price", Offer.m_BuyButton);
			return Banner;
		}

		private static GameObject GatchaScreen()
		{
			cGatchaScreen Gatcha = ScreenRoot<cGatchaScreen>("GatchaScreen");
			Gatcha.m_RotationSpeed = 90;
			// Sound cues in frames at 30 a second, within the machine's one-second pull.
			Gatcha.m_PullFrame = 5;
			Gatcha.m_StopFrame = 15;
			Gatcha.m_CharacterFrame = 25;

			GameObject Panel = Make.UINode("Panel", Gatcha.gameObject, 540, 1920);
			Gatcha.m_Panel = Panel;
			Gatcha.m_GatchaNode = Make.Node("Machine", Panel);
			Gatcha.m_CoinsText = Make.Text("Coins", Panel);
			Gatcha.m_RewardText = Make.Text("Reward", Panel);
			Gatcha.m_CharacterName = Make.Text("Name", Panel);
			Gatcha.m_BuyButton = Button("Gatcha_Buy", Panel);
			Gatcha.m_BackButton = Button("Back_Action", Panel);

			// After a pull: play as the prize, share it, and pull again while the coins last.
			Gatcha.m_PostRewardMoneyShare = Row("PostRewardMoneyShare", Panel, "Gatcha_PostPlay", "Gatcha_PostShare", "Gatcha_PostBuy");
			Gatcha.m_PostRewardNoMoneyShare = Row("PostRewardNoMoneyShare", Panel, "Gatcha_PostPlay", "Gatcha_PostShare");
			Gatcha.m_PostRewardMoneyNoShare = Row("PostRewardMoneyNoShare", Panel, "Gatcha_PostPlay", "Gatcha_PostBuy");
			Gatcha.m_PostRewardNoMoneyNoShare = Row("PostRewardNoMoneyNoShare", Panel, "Gatcha_PostPlay");
			return Gatcha.gameObject;
		}

		private static GameObject GiftScreen()
		{
			cGiftScreen Gift = ScreenRoot<cGiftScreen>("GiftScreen");
			GameObject Panel = Make.UINode("Panel", Gift.gameObject, 540, 1920);
			Gift.m_Panel = Panel;
			Gift.m_GiftNode = Make.Node("Chest", Panel);
			Gift.m_RewardText = Make.Text("Reward", Panel);
			Gift.m_NextGiftText = Make.Text("NextGift", Panel);
			Gift.m_BuyButton = Button("Gift_Buy", Panel);
			cButtonPulse Pulse = Gift.m_BuyButton.AddComponent<cButtonPulse>();
			Pulse.m_SwapSprite = new Sprite();
			Pulse.m_SwapTime = 0.5f;
			Pulse.m_Delay = 1.0f;
			Gift.m_ContinueButton = Button("Gift_Continue", Panel);
			Gift.m_BackButton = Button("Back_Action", Panel);
			CoinSpaff(Gift.gameObject);
			return Gift.gameObject;
		}

		private static GameObject ShareScreen()
		{
			cShareScreen Share = ScreenRoot<cShareScreen>("ShareScreen");
			GameObject Root = Share.gameObject;
			Share.m_PlayerNode = Display("Character", Root);
			Share.m_PlayerName = Make.Text("Name", Root);
			Button("Share_Share", Root);
			Button("Share_Play", Root);
			// Continue, to cShareScreen.ms_NextState.
			Button("Back_Action", Root);
			return Root;
		}

		private static GameObject MessageScreen()
		{
			cMessageScreen Message = ScreenRoot<cMessageScreen>("MessageScreen");
			GameObject Root = Message.gameObject;
			Message.m_TitleText = Make.Text("Title", Root);
			Message.m_MessageText = Make.Text("Message", Root);
			// OK and No both go back to the main menu.
			Message.m_OK = Button("Back_Action", Root);
			Message.m_No = Button("Back_Action", Root);
			Message.m_Yes = Button("Message_Yes", Root);
			return Root;
		}

		private static GameObject CoinRewardPopup()
		{
			GameObject Root = CanvasRoot("CoinRewardPopup");
			Root.AddComponent<Animator>();
			cCoinRewardPopup Popup = Root.AddComponent<cCoinRewardPopup>();
			Popup.m_TransitionOutTrigger = "Hide";
			Popup.m_TimeOnScreen = 3.0f;
			Popup.m_CoinsText = Make.Text("CoinsRewarded", Root);
			return Root;
		}

		//////// PARTS

		/// <summary>
		/// A full-screen canvas template.
		/// </summary>
		private static GameObject CanvasRoot(string Name)
		{
			GameObject Root = Make.Prefab(Name, true);
			((RectTransform)Root.transform).sizeDelta = new Vector2(1080, 1920);
			Root.AddComponent<Canvas>().scaleFactor = 1;
			return Root;
		}

		/// <summary>
		/// A screen template: canvas, screen script and the animator that plays its transitions; the
		/// trigger starts the exit.
		/// </summary>
		private static T ScreenRoot<T>(string Name, string TransitionOut = "Hide") where T : cScreen
		{
			GameObject Root = CanvasRoot(Name);
			T Script = Root.AddComponent<T>();
			Script.m_TransitionOutTrigger = TransitionOut;
			Root.AddComponent<Animator>();
			return Script;
		}

		/// <summary>
		/// A button that calls the cUIEvents method it is named after.
		/// </summary>
		private static GameObject Button(string Method, GameObject Parent)
		{
			return Make.Button<cUIEvents>(Method, Parent).gameObject;
		}

		/// <summary>
		/// A row of buttons, one per cUIEvents method.
		/// </summary>
		private static GameObject Row(string Name, GameObject Parent, params string[] Methods)
		{
			GameObject Buttons = Make.UINode(Name, Parent, 1080, 200);
			foreach (string Method in Methods)
			{
				Button(Method, Buttons);
			}
			return Buttons;
		}

		/// <summary>
		/// A blank image.
		/// </summary>
		private static Image Icon(string Name, GameObject Parent)
		{
			return Make.UINode(Name, Parent).AddComponent<Image>();
		}

		/// <summary>
		/// A node that shows a character model.
		/// </summary>
		private static GameObject Display(string Name, GameObject Parent)
		{
			return Make.Node(Name, Parent).AddComponent<cSimpleCharacterDisplay>().gameObject;
		}

		/// <summary>
		/// Coins that count up on a counter, with a few coins flying to it (cCoinSpaff on the
		/// screen root).
		/// </summary>
		private static void CoinSpaff(GameObject Root)
		{
			cCoinSpaff Spaff = Root.AddComponent<cCoinSpaff>();
			Spaff.m_CountUpTime = 1.0f;
			Spaff.m_FlyingCoinSpawnTime = 0.1f;
			Spaff.m_FlyingCoinCount = 5;
			Spaff.m_CoinsText = Make.Text("Coins", Root);
			// Coins fly from the middle of the screen to the counter at the top.
			Spaff.m_StartSprite = Make.UINode("CoinsFrom", Root);
			Spaff.m_EndSprite = Icon("CoinIcon", Root).gameObject;
			Spaff.m_EndSprite.transform.localPosition = new Vector3(0, 860, 0);

			GameObject Coin = Make.Prefab("FlyingCoin", true);
			Coin.AddComponent<Image>();
			Coin.AddComponent<cFlyingCoin>().m_FlightTime = 0.5f;
			Spaff.m_FlyingCoinTemplate = Coin;
		}
	}
}
