/*
 * Builds the results screen shown after a run. On enable it shows the run's score against the
 * stored best, submits the score, saves the game and may ask for notification permission. Refresh
 * then chooses which promotional banners to show and stacks them vertically. That choice depends
 * on run counters that OnTransitionInStart advances after each game, remote thresholds, the coin
 * balance, the free-gift timer and whether a rewarded video is available. The rewarded-video flow
 * spans several calls: OnVideoRewardStart hides the banners and shows a loading panel,
 * OnVideoRewardFinished stores the reward, and Update polls the ad framework until it goes
 * inactive, then calls Refresh to show the earned coins.
 */
using UnityEngine;
using System.Collections.Generic;

using TMPro;
using UnityEngine.UI;

using ElneRex;
using ElneRex.FFSocial;
using ElneRex.SaveData;

public class cResultsScreen : cScreen
{
    /// <summary>
    /// PlayerPrefs key whose presence alone marks that the first notification permission step has
    /// run; its stored value is never read in this class.
    /// </summary>
    const string m_FirstNotificationRequestKey = "br_notification_first_ask";
    /// <summary>
    /// PlayerPrefs key holding the Unix time, in whole seconds, of the last notification request;
    /// Awake loads it and UpdateTimeAsked writes it.
    /// </summary>
    const string m_TimeLastAskedKey = "br_notification_last_ask";

    /// <summary>
    /// Minimum gap in seconds; OnEnable compares it with GetTimeSinceLastAsked before asking again.
    /// </summary>
    public int m_TimeBetweenNotificationRequests = 129600; // 1.5 days

    public TextMeshProUGUI m_GameOver;

    public TextMeshProUGUI m_Score;
    public TextMeshProUGUI m_BestScore;

    public GameObject m_BottomButtonsShare;
    public GameObject m_BottomButtonsNoShare;

    // banner prefabs
    public GameObject m_LoanPurchase;
    public GameObject m_LoanCharacters;
    public GameObject m_SuggestedPurchase;
    public GameObject m_SpecialPurchase;
    public GameObject m_VideoAds;
    public GameObject m_VideoAdsLoading;
    public GameObject m_FreeGift;
    public GameObject m_RateGame;
    public GameObject m_Gatcha;
    /// <summary>
    /// The coins banner also serves as the "coins earned" display after a rewarded video; its label
    /// and amount are set through m_CoinsLeftText and m_CoinsLeftTextAmount.
    /// </summary>
    public GameObject m_CoinsLeft;
    /// <summary>
    /// Free-gift countdown banner; while it is visible, m_bFreeGiftTimer keeps Update rewriting its
    /// text every frame.
    /// </summary>
    public GameObject m_TimeLeft;

    public TextMeshProUGUI m_CoinsLeftText;
    public TextMeshProUGUI m_CoinsLeftTextAmount;
    public TextMeshProUGUI m_TimeLeftText;
    public TextMeshProUGUI m_VideoRewardText;

    /// <summary>
    /// Each roll compares Random.Range(0, 1) with this value using &lt;=, so 1 always passes and
    /// 0.25 passes about a quarter of the time. Refresh uses it for both the rate-game roll and the
    /// separate get-coins roll.
    /// </summary>
    public float m_RateGameChance;

    /// <summary>
    /// When set, the loan-character banner skips Refresh's run-count gate; it still needs loan
    /// characters to exist and loans to be enabled.
    /// </summary>
    public bool m_TestLoanCharacters;
    /// <summary>
    /// Runs finished since the loan-character banner last showed. OnTransitionInStart advances it
    /// only while no loan player exists and loans are enabled, and stops it at the remote
    /// threshold. Refresh resets it to 0 when it shows the banner.
    /// </summary>
    int m_RunsSinceLoanCharacter = 0;

    /// <summary>
    /// When set, the suggested-purchase banner skips Refresh's run-count gate.
    /// </summary>
    public bool m_TestSuggestedPurchase;
    /// <summary>
    /// Runs since a suggested-purchase banner last showed; it stops at the remote threshold and is
    /// reset to 0 when the banner is shown.
    /// </summary>
    int m_RunsSinceSuggestedPurchase = 0;

    /// <summary>
    /// Runs since a layout containing the video banner was built; it stops at GetRunsBetweenVideoAd
    /// and is reset to 0 by each branch that shows the video banner.
    /// </summary>
    int m_RunsSinceVideoAd = 0;

    /// <summary>
    /// Static instance set in Awake and cleared in OnDestroy, so GetInstance returns null while no
    /// results screen exists.
    /// </summary>
    private static cResultsScreen ms_Instance = null;
    public static cResultsScreen GetInstance()
    {
        return ms_Instance;
    }
    // Use this for initialization
    void Awake()
    {
        ms_Instance = this;

        // Restores the last-ask time. On first launch the current time is stored instead, so the
        // timed re-ask waits a full interval from then rather than measuring from 0.
        if (PlayerPrefs.HasKey(m_TimeLastAskedKey))
        {
            m_TimeLastAsked = PlayerPrefs.GetInt(m_TimeLastAskedKey);
        }
        else
        {
            UpdateTimeAsked();
        }
    }

    void OnDestroy()
    {
        ms_Instance = null;
    }

    void OnEnable()
    {
        m_BottomButtonsShare.SetActive(true);
        m_BottomButtonsNoShare.SetActive(false);

        // Clears any reward from an earlier visit so Refresh builds the normal offer layout rather
        // than the earned-coins one.
        m_VideoReward = 0;

        Refresh();

        if ((m_Score != null) &&
            (m_BestScore != null))
        {
            int Score = cGame.GetInstance().GetScore();

            int Highscore = cSocialPlayerManager.GetInstance().GetMe().GetHighscore("Main");
            // The check runs before UpdateMyScore, so a new record is measured against the old
            // best. For example, with a best of 120, a score of 150 shows NEW HIGHSCORE! and a
            // score of 120 shows GAME OVER.
            if (Score > Highscore)
            {
                m_GameOver.text = "NEW HIGHSCORE!";
                m_GameOver.transform.localScale = Vector3.one * 0.7f;
            }
            else
            {
                m_GameOver.text = "GAME OVER";
                m_GameOver.transform.localScale = Vector3.one;
            }

            cSocialPlayerManager.GetInstance().UpdateMyScore(Score, "Main");
            
            // Read again after submission so the best-score label includes the score just
            // recorded.
            Highscore = cSocialPlayerManager.GetInstance().GetMe().GetHighscore("Main");

            m_Score.text = Score.ToString();
            m_BestScore.text = Highscore.ToString();



            cAchievements.GetInstance().UpdateAchievements();

            // Saves after the score and achievements have been updated, so both are in the saved
            // data.
            cSaveDataManager.GetInstance().SaveGame();

            if (cUserNotificationManager.GetInstance() != null)
            {
                // First results visit on this install: permission is marked granted, the key is
                // stored and the ask time is reset, so later visits take the timed branch below.
                if (PlayerPrefs.HasKey(m_FirstNotificationRequestKey) == false)
                {
                    cUserNotificationManager.GetInstance().SetPermissionGranted();
                    
                    PlayerPrefs.SetInt(m_FirstNotificationRequestKey, 1);

                    UpdateTimeAsked();

                    PlayerPrefs.Save();
                }
                else if (GetTimeSinceLastAsked() > m_TimeBetweenNotificationRequests)
                {
                    // Reached only once more than m_TimeBetweenNotificationRequests seconds have
                    // passed; with 129600, a visit 100000 seconds after the last ask is skipped.
                    // The time is stamped before registering so the next ask waits another full
                    // interval.
                    UpdateTimeAsked();

                    cUserNotificationManager.GetInstance().RegisterForUserNotification();

                    // Flushes the PlayerPrefs time written by UpdateTimeAsked, which does not save
                    // on its own.
                    PlayerPrefs.Save();
                }
            }
        }
    }

    /// <summary>
    /// True while a countdown banner is on screen; Refresh clears it first, and only branches that
    /// show the countdown set it again.
    /// </summary>
    private bool m_bFreeGiftTimer = false;

    int m_VideoReward = 0;
    /// <summary>
    /// True from OnVideoRewardStart until the Refresh that Update triggers once the ad closes.
    /// </summary>
    bool m_bVideoRewardShowing = false;

    /// <summary>
    /// Polls each frame: it updates the countdown text and rebuilds the layout once the gift
    /// becomes available or the ad framework stops being active.
    /// </summary>
    void Update()
    {
        if (m_bFreeGiftTimer)
        {
            m_TimeLeftText.text = GetFreeGiftText();

            // Refresh clears m_bFreeGiftTimer, so this rebuild happens once per layout unless the
            // new layout shows a countdown again.
            if (cFreeGiftManager.GetInstance().GetTimeToNextFreeGift() <= 0)
            {
                Refresh();
            }
        }

        if (m_bVideoRewardShowing)
        {
            // Refresh clears m_bVideoRewardShowing and, if OnVideoRewardFinished stored a positive
            // reward, shows the earned coins instead of offers.
            if (AdFrameworkManager.GetInstance().IsActive() == false)
            {
                Refresh();
            }
        }
    }

    /// <summary>
    /// Runs as the screen starts to appear. Only when coming back from gameplay does it advance the
    /// three run counters, each stopping at its threshold until its banner is shown. For example,
    /// with a threshold of 3 the counter goes 0, 1, 2, 3 and stays at 3 until Refresh shows the
    /// banner and resets it.
    /// </summary>
    public override void OnTransitionInStart(cUserInterface.eScreens PreviousScreen, cUserInterface.eScreens CurrentScreen)
    {
        base.OnTransitionInStart(PreviousScreen, CurrentScreen);
        
        cPlayerLoans Loans = cPlayerLoans.GetInstance();
        cRemoteVariables RemoteVariables = cRemoteVariables.GetInstance();

        if ((PreviousScreen == cUserInterface.eScreens.SCREEN_INGAME) &&
            (RemoteVariables != null))
        {
            if ((m_RunsSinceLoanCharacter < RemoteVariables.m_RunsBetweenLoanCharacter) &&
                (Loans != null))
            {
                cPlayer LoanPlayer = Loans.GetLoanPlayer(false);
                // Runs count toward the loan-character banner only while no loan player is active
                // and loans are enabled.
                if ((LoanPlayer == null) &&
                    (cGame.m_EnableLoansAndEffects))
                {
                    ++m_RunsSinceLoanCharacter;
                }
            }

            if (m_RunsSinceSuggestedPurchase < RemoteVariables.m_RunsBetweenSuggestedPurchase)
            {
                ++m_RunsSinceSuggestedPurchase;
            }

            if (m_RunsSinceVideoAd < GetRunsBetweenVideoAd())
            {
                ++m_RunsSinceVideoAd;
            }
        }
    }

    public override void OnTransitionInFinish()
    {
        base.OnTransitionInFinish();

        // The interstitial for the "results" placement is requested only after the entry
        // transition has finished.
        AdFrameworkManager.GetInstance().ShowInterstitial("results");
    }

    /// <summary>
    /// Starts the rewarded-video state. It clears the banners, disables the bottom buttons and
    /// centres the loading panel, which stays until Update sees the ad framework go inactive.
    /// </summary>
    public void OnVideoRewardStart()
    {
        m_bVideoRewardShowing = true;
        HideBanners();
        EnableBottomButtons(false);
        m_VideoAdsLoading.GetComponent<RectTransform>().localPosition = Vector3.zero;
        m_VideoAdsLoading.SetActive(true);
    }

    /// <summary>
    /// Only stores the reward; it is displayed by the Refresh that Update triggers after the ad
    /// closes. A reward of 0 leaves the normal offer layout.
    /// </summary>
    public void OnVideoRewardFinished(int Reward)
    {
        m_VideoReward = Reward;
    }

    public bool IsVideoRewardShowing()
    {
        return m_bVideoRewardShowing;
    }

    /// <summary>
    /// Character chosen by the last Refresh, or null when no unpurchased character was found.
    /// </summary>
    private cPlayer m_SuggestedPurchasePlayer;

    /// <summary>
    /// Follows Refresh's choice between the special and regular banners, so Buy goes to the
    /// component that displayed this character. It does nothing when Refresh found no candidate.
    /// </summary>
    public void PurchaseSuggestedPlayer()
    {
        if (m_SuggestedPurchasePlayer != null)
        {
            if (m_SuggestedPurchasePlayer.m_SpecialCharacter)
            {
                m_SpecialPurchase.GetComponent<cSuggestedPurchase>().Buy();
            }
            else
            {
                m_SuggestedPurchase.GetComponent<cSuggestedPurchase>().Buy();
            }
        }
    }

    /// <summary>
    /// Rebuilds the banner area from scratch. It gathers candidate offers, applies either the
    /// video-reward override or the run-count gates, then walks a priority chain in which only the
    /// first matching branch shows its banners. Three banners sit at y 150, 0 and -150, two at 75
    /// and -75, and one at 0.
    /// </summary>
    private void Refresh()
    {
        // Clearing both flags ends Update's polling of the ad and countdown until a branch below
        // sets the timer again.
        m_bFreeGiftTimer = false;
        m_bVideoRewardShowing = false;

        cPlayerLoans Loans = cPlayerLoans.GetInstance();
        cPlayerManager PlayerManager = cPlayerManager.GetInstance();
        cRemoteVariables RemoteVariables = cRemoteVariables.GetInstance();
        cFreeGiftManager FreeGifManager = cFreeGiftManager.GetInstance();
        cGame Game = cGame.GetInstance();

        ///
        List<GameObject> LoanCharacters = null;
        if (Loans != null)
        {
            LoanCharacters = Loans.GetRandomLoanCharacters();
        }

        ///
        m_SuggestedPurchasePlayer = null;
        if (PlayerManager != null)
        {
            // Left null when no unpurchased character is returned, which rules out both purchase
            // banners.
            GameObject Player = PlayerManager.GetRandomUnpurchasedCharacter(true);
            if (Player != null)
            {
                m_SuggestedPurchasePlayer = Player.GetComponent<cPlayer>();
            }
        }

        ///
        cPlayer LoanPlayer = null;
        if (Loans != null)
        {
            LoanPlayer = Loans.GetLoanPlayer(false);
        }

        ///
        int CoinsLeft = 0;
        if (RemoteVariables != null)
        {
            // Negative when the player can already afford it. For example, a price of 100 with 40
            // coins gives 60 coins to go, while 120 coins gives -20 and makes bGatcha true below.
            CoinsLeft = RemoteVariables.m_GatchaPrice - cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoins();
        }

        ///
        bool bFreeGift = false;
        if (FreeGifManager != null)
        {
            // The gift counts as ready once the time to the next gift is zero or less.
            bFreeGift = (FreeGifManager.GetTimeToNextFreeGift() <= 0);
        }

        ///////////////////////////////////////

        bool bFreeGiftNow = bFreeGift;
        bool bSponsoredLoan = ((LoanPlayer != null) && (cGame.m_EnableLoansAndEffects));
        // LoanCharacters stays null when there is no loan manager.
        bool bLoanCharacter = ((LoanCharacters != null) && (LoanCharacters.Count > 0) && (cGame.m_EnableLoansAndEffects));
        bool bSuggestedPurchase = (m_SuggestedPurchasePlayer != null);
        bool bGatcha = false;

        if (Game != null)
        {
            // Gatcha is offered when the player can afford it, or when cGame's test flag forces
            // it.
            bGatcha = ((CoinsLeft <= 0) || (cGame.GetInstance().m_TestGatcha == true));
        }

        bool bRateGame = ((ElneRex.cRateMeManager.GetInstance().HasRatingBeenGiven() == false) &&
                            (UnityEngine.Random.Range(0.0f, 1.0f) <= m_RateGameChance));
        // A second, independent roll with the same chance; in the later branches it picks the
        // free-gift countdown over the coins-to-go banner.
        bool bGetCoins = (UnityEngine.Random.Range(0.0f, 1.0f) <= m_RateGameChance);

        // A video is offered only when the ad framework has a rewarded video for "results" and no
        // earned reward is being displayed.
        bool bVideoAd = AdFrameworkManager.GetInstance().CanShowRewardedVideo("results") && (m_VideoReward == 0);

        // Every banner is hidden and the buttons re-enabled first, so the branches below only
        // activate what they show.
        HideBanners();
        EnableBottomButtons(true);

        if (m_VideoReward > 0)
        {
            // if video reward then hide everything else
            bLoanCharacter = false;
            bSuggestedPurchase = false;
            bGetCoins = false;
            bVideoAd = false;
            bSponsoredLoan = false;

            if (PlayerManager != null)
            {
                // The coin effect gets the reward amount and whether any special characters are
                // unlocked. bFreeGiftNow, bGatcha and bRateGame keep their computed values, so the
                // earned-coins banner can still appear next to the gift, gatcha or rating banners.
                gameObject.GetComponent<cCoinSpaff>().SpaffCoins(m_VideoReward, PlayerManager.AreAnySpecialCharactersUnlocked());
            }
        }
        else
        {
            // if not showing video ad everything is still on
            
            if ((RemoteVariables != null) &&
                (m_RunsSinceLoanCharacter < RemoteVariables.m_RunsBetweenLoanCharacter) &&
                (m_TestLoanCharacters == false))
            {
                // Loan characters wait until enough runs have passed since they last showed,
                // unless the test flag overrides this.
                bLoanCharacter = false;
            }

            if ((RemoteVariables != null) &&
                (m_RunsSinceSuggestedPurchase < RemoteVariables.m_RunsBetweenSuggestedPurchase) &&
                (m_TestSuggestedPurchase == false))
            {
                bSuggestedPurchase = false;
            }

            // With no remote variables, GetRunsBetweenVideoAd returns 0, so this gate never
            // blocks.
            if (m_RunsSinceVideoAd < GetRunsBetweenVideoAd())
            {
                bVideoAd = false;
            }

            if (bVideoAd)
            {
                // if video ad the other offers are off
                bLoanCharacter = false;
                bSuggestedPurchase = false;
                bFreeGiftNow = false;
                bGetCoins = false;

                // Shows the coin reward the ad framework offers for a video. A sponsored loan is
                // not switched off here and still takes priority below.
                m_VideoRewardText.text = AdFrameworkManager.GetInstance().GetRewardForNonPremiumCurrency("coins").ToString();
            }
        }

        
        // Priority order: sponsored loan, loan characters, suggested purchase, free gift, gatcha,
        // rating, then a fallback coin or timer banner. The loan-character and suggested-purchase
        // banners are skipped while the gatcha test flag is set.
        if (bSponsoredLoan)
        {
            m_LoanPurchase.GetComponent<cLoanPurchase>().Show(LoanPlayer);
        }
        else if ((bLoanCharacter) && (cGame.GetInstance().m_TestGatcha == false))
        {
            m_LoanCharacters.GetComponent<cLoanCharacters>().Show(LoanCharacters);
            // Restarts the count toward the next loan-character banner; OnTransitionInStart
            // advances it again.
            m_RunsSinceLoanCharacter = 0;
        }
        else if ((bSuggestedPurchase) && (cGame.GetInstance().m_TestGatcha == false))
        {
            // Special characters use their own banner object, matching the split in
            // PurchaseSuggestedPlayer.
            if (m_SuggestedPurchasePlayer.m_SpecialCharacter)
            {
                m_SpecialPurchase.GetComponent<cSuggestedPurchase>().Show(m_SuggestedPurchasePlayer);
            }
            else
            {
                m_SuggestedPurchase.GetComponent<cSuggestedPurchase>().Show(m_SuggestedPurchasePlayer);
            }
            m_RunsSinceSuggestedPurchase = 0;
        }
        else if (bFreeGiftNow)
        {
            // With the gift ready and the gatcha affordable, both go on top. The third slot holds
            // the earned coins after a video, otherwise the rating banner if its roll passed.
            if (bGatcha)
            {
                if (m_VideoReward > 0)
                {
                    m_Gatcha.SetActive(true);
                    m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, 150, 0);

                    m_FreeGift.SetActive(true);
                    m_FreeGift.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

                    m_CoinsLeft.SetActive(true);
                    m_CoinsLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, -150, 0);
                    m_CoinsLeftText.text = GetRewardText();
                    m_CoinsLeftTextAmount.text = m_VideoReward.ToString();
                }
                else if (bRateGame)
                {
                    m_Gatcha.SetActive(true);
                    m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, 150, 0);

                    m_FreeGift.SetActive(true);
                    m_FreeGift.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

                    m_RateGame.SetActive(true);
                    m_RateGame.GetComponent<RectTransform>().localPosition = new Vector3(0, -150, 0);
                }
                else
                {
                    m_Gatcha.SetActive(true);
                    m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, 75, 0);

                    m_FreeGift.SetActive(true);
                    m_FreeGift.GetComponent<RectTransform>().localPosition = new Vector3(0, -75, 0);
                }
            }
            else if (bRateGame)
            {
                // Gift ready but the gatcha not affordable: the gift, coins and rating banners
                // fill the three slots.
                m_FreeGift.SetActive(true);
                m_FreeGift.GetComponent<RectTransform>().localPosition = new Vector3(0, 150, 0);

                m_CoinsLeft.SetActive(true);
                m_CoinsLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

                m_RateGame.SetActive(true);
                m_RateGame.GetComponent<RectTransform>().localPosition = new Vector3(0, -150, 0);

                // The coins banner shows the earned reward after a video, otherwise how many coins
                // remain until the gatcha price.
                if (m_VideoReward > 0)
                {
                    m_CoinsLeftText.text = GetRewardText();
                    m_CoinsLeftTextAmount.text = m_VideoReward.ToString();
                }
                else
                {
                    m_CoinsLeftText.text = GetCoinsToGoText();
                    m_CoinsLeftTextAmount.text = CoinsLeft.ToString();
                }
            }
            else
            {
                m_FreeGift.SetActive(true);
                m_FreeGift.GetComponent<RectTransform>().localPosition = new Vector3(0, 75, 0);

                m_CoinsLeft.SetActive(true);
                m_CoinsLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, -75, 0);

                if (m_VideoReward > 0)
                {
                    m_CoinsLeftText.text = GetRewardText();
                    m_CoinsLeftTextAmount.text = m_VideoReward.ToString();
                }
                else
                {
                    m_CoinsLeftText.text = GetCoinsToGoText();
                    m_CoinsLeftTextAmount.text = CoinsLeft.ToString();
                }
            }
        }
        else if (bGatcha)
        {
            // The gatcha is affordable but the gift branch was not taken, either because the gift
            // is not ready or because the video offer switched it off.
            if (m_VideoReward > 0)
            {
                if (bRateGame)
                {
                    m_Gatcha.SetActive(true);
                    m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, 150, 0);

                    m_CoinsLeft.SetActive(true);
                    m_CoinsLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

                    m_RateGame.SetActive(true);
                    m_RateGame.GetComponent<RectTransform>().localPosition = new Vector3(0, -150, 0);
                }
                else
                {
                    m_Gatcha.SetActive(true);
                    m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, 75, 0);

                    m_CoinsLeft.SetActive(true);
                    m_CoinsLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, -75, 0);
                }

                m_CoinsLeftText.text = GetRewardText();
                m_CoinsLeftTextAmount.text = m_VideoReward.ToString();
            }
            else if (bVideoAd)
            {
                // Tests bFreeGift rather than bFreeGiftNow. When the gift is ready, the countdown
                // slot is dropped, leaving the video and gatcha banners plus the rating banner if
                // it was rolled.
                if (bFreeGift)
                {
                    if (bRateGame)
                    {
                        m_VideoAds.SetActive(true);
                        m_VideoAds.GetComponent<RectTransform>().localPosition = new Vector3(0, 150, 0);

                        m_Gatcha.SetActive(true);
                        m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

                        m_RateGame.SetActive(true);
                        m_RateGame.GetComponent<RectTransform>().localPosition = new Vector3(0, -150, 0);
                    }
                    else
                    {
                        m_VideoAds.SetActive(true);
                        m_VideoAds.GetComponent<RectTransform>().localPosition = new Vector3(0, 75, 0);

                        m_Gatcha.SetActive(true);
                        m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, -75, 0);
                    }
                }
                else
                {
                    m_VideoAds.SetActive(true);
                    m_VideoAds.GetComponent<RectTransform>().localPosition = new Vector3(0, 150, 0);

                    m_Gatcha.SetActive(true);
                    m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

                    m_TimeLeft.SetActive(true);
                    m_TimeLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, -150, 0);
                    m_TimeLeftText.text = GetFreeGiftText();
                    // The countdown stays live through Update until the gift is ready.
                    m_bFreeGiftTimer = true;
                }

                // Showing the video banner restarts its run count.
                m_RunsSinceVideoAd = 0;

            }
            else if (bFreeGift)
            {
                if (bRateGame)
                {
                    m_Gatcha.SetActive(true);
                    m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, 75, 0);

                    m_RateGame.SetActive(true);
                    m_RateGame.GetComponent<RectTransform>().localPosition = new Vector3(0, -75, 0);
                }
                else
                {
                    m_Gatcha.SetActive(true);
                    m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                }
            }
            else
            {
                // No gift and no video: the gatcha banner sits above the countdown, with the
                // rating banner between them if it was rolled.
                if (bRateGame)
                {
                    m_Gatcha.SetActive(true);
                    m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, 150, 0);

                    m_RateGame.SetActive(true);
                    m_RateGame.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

                    m_TimeLeft.SetActive(true);
                    m_TimeLeft.GetComponent<RectTransform>().localPosition= new Vector3(0, -150, 0);
                }
                else
                {
                    m_Gatcha.SetActive(true);
                    m_Gatcha.GetComponent<RectTransform>().localPosition = new Vector3(0, 75, 0);

                    m_TimeLeft.SetActive(true);
                    m_TimeLeft.GetComponent<RectTransform>().localPosition= new Vector3(0, -75, 0);
                }

                m_TimeLeftText.text = GetFreeGiftText();
                m_bFreeGiftTimer = true;
            }
        }
        else if (bRateGame)
        {
            // After a video reward, the earned coins sit above the rating banner.
            if (m_VideoReward > 0)
            {
                m_CoinsLeft.SetActive(true);
                m_CoinsLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, 75, 0);

                m_RateGame.SetActive(true);
                m_RateGame.GetComponent<RectTransform>().localPosition = new Vector3(0, -75, 0);

                m_CoinsLeftText.text = GetRewardText();
                m_CoinsLeftTextAmount.text = m_VideoReward.ToString();
            }
            else if (bVideoAd)
            {
                m_VideoAds.SetActive(true);
                m_VideoAds.GetComponent<RectTransform>().localPosition = new Vector3(0, 150, 0);

                // bGetCoins picks the countdown over the coins-to-go banner for the middle slot.
                if (bGetCoins)
                {
                    m_TimeLeft.SetActive(true);
                    m_TimeLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                    m_TimeLeftText.text = GetFreeGiftText();
                    m_bFreeGiftTimer = true;
                }
                else
                {
                    m_CoinsLeft.SetActive(true);
                    m_CoinsLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                    m_CoinsLeftText.text = GetCoinsToGoText();
                    m_CoinsLeftTextAmount.text = CoinsLeft.ToString();
                }

                m_RateGame.SetActive(true);
                m_RateGame.GetComponent<RectTransform>().localPosition = new Vector3(0, -150, 0);

                // Showing the video banner restarts its run count.
                m_RunsSinceVideoAd = 0;
            }
            else
            {
                if (bGetCoins)
                {
                    m_TimeLeft.SetActive(true);
                    m_TimeLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, 75, 0);
                    m_TimeLeftText.text = GetFreeGiftText();
                    m_bFreeGiftTimer = true;
                }
                else
                {
                    m_CoinsLeft.SetActive(true);
                    m_CoinsLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, 75, 0);
                    m_CoinsLeftText.text = GetCoinsToGoText();
                    m_CoinsLeftTextAmount.text = CoinsLeft.ToString();
                }

                m_RateGame.SetActive(true);
                m_RateGame.GetComponent<RectTransform>().localPosition = new Vector3(0, -75, 0);
            }
        }
        else
        {
            // Fallback when no higher branch matched: earned coins, a video with a second banner,
            // or one countdown or coins-to-go banner.
            if (m_VideoReward > 0)
            {
                m_CoinsLeft.SetActive(true);
                m_CoinsLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                m_CoinsLeftText.text = GetRewardText();
                m_CoinsLeftTextAmount.text = m_VideoReward.ToString();
            }
            else if (bVideoAd)
            {
                m_VideoAds.SetActive(true);
                m_VideoAds.GetComponent<RectTransform>().localPosition = new Vector3(0, 75, 0);

                if (bGetCoins)
                {
                    m_TimeLeft.SetActive(true);
                    m_TimeLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, -75, 0);
                    m_TimeLeftText.text = GetFreeGiftText();
                    m_bFreeGiftTimer = true;
                }
                else
                {
                    m_CoinsLeft.SetActive(true);
                    m_CoinsLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, -75, 0);
                    m_CoinsLeftText.text = GetCoinsToGoText();
                    m_CoinsLeftTextAmount.text = CoinsLeft.ToString();
                }

                // Showing the video banner restarts its run count.
                m_RunsSinceVideoAd = 0;
            }
            else if (bGetCoins)
            {
                m_TimeLeft.SetActive(true);
                m_TimeLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                m_TimeLeftText.text = GetFreeGiftText();
                m_bFreeGiftTimer = true;
            }
            else
            {
                m_CoinsLeft.SetActive(true);
                m_CoinsLeft.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);
                m_CoinsLeftText.text = GetCoinsToGoText();
                m_CoinsLeftTextAmount.text = CoinsLeft.ToString();
            }
        }

        // Runs after the layout is built. The offer-wall check is enabled only when no video
        // banner is active, with a second argument of -1 while the video banner shows and 1
        // otherwise.
        bool bShowVideoAd = m_VideoAds.activeSelf;
        AdFrameworkInterface.GetInstance().EnableOfferWallVCSCheck(!bShowVideoAd, bShowVideoAd ? -1.0f : 1.0f);
    }

    /// <summary>
    /// Unix seconds of the last notification request, kept equal to the PlayerPrefs value by
    /// UpdateTimeAsked.
    /// </summary>
    private int m_TimeLastAsked = 0;

    /// <summary>
    /// Deactivates every banner, including the loading panel; both Refresh and OnVideoRewardStart
    /// rely on this to start from an empty area.
    /// </summary>
    private void HideBanners()
    {
        m_LoanPurchase.SetActive(false);
        m_LoanCharacters.SetActive(false);
        m_SuggestedPurchase.SetActive(false);
        m_SpecialPurchase.SetActive(false);
        m_VideoAds.SetActive(false);
        m_VideoAdsLoading.SetActive(false);
        m_FreeGift.SetActive(false);
        m_RateGame.SetActive(false);
        m_Gatcha.SetActive(false);
        m_CoinsLeft.SetActive(false);
        m_TimeLeft.SetActive(false);
    }

    string GetCoinsToGoText()
    {
        string strMsg = "Coins to go!";
        return strMsg;
    }

    string GetRewardText()
    {
        string strMsg = "Coins earned!";
		return strMsg;
    }

    string GetFreeGiftText()
    {
        // Formats the free-gift manager's remaining seconds with cUtils.ConvertSecondsToString.
        string strMsg = "Free gift in " + cUtils.ConvertSecondsToString(cFreeGiftManager.GetInstance().GetTimeToNextFreeGift());
        return strMsg;
    }

    /// <summary>
    /// Picks the pre-watch or post-watch threshold depending on whether the save data records a
    /// watched video; returns 0 when there are no remote variables.
    /// </summary>
    int GetRunsBetweenVideoAd()
    {
        cRemoteVariables RemoteVariables = cRemoteVariables.GetInstance();
        if (RemoteVariables != null)
        {
            int iRunsBetweenVideo = cRemoteVariables.GetInstance().m_RunsBetweenVideoAdPreWatch;

            if (cSaveDataComponent_Player.GetInstance().GetSaveData().HasWatchedVideoAd())
            {
                iRunsBetweenVideo = cRemoteVariables.GetInstance().m_RunsBetweenVideoAdPostWatch;
            }

            return iRunsBetweenVideo;
        }

        return 0;
    }

    /// <summary>
    /// Current Unix time in whole seconds, cast to int, minus the stored ask time.
    /// </summary>
    private int GetTimeSinceLastAsked()
    {
        System.DateTime EpochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        int iEpochTime = (int)(System.DateTime.UtcNow - EpochStart).TotalSeconds;

        int iTimeSinceLastAsked = iEpochTime - m_TimeLastAsked;

        return iTimeSinceLastAsked;
    }

    /// <summary>
    /// Stamps the current time into the field and PlayerPrefs without saving; the OnEnable callers
    /// call PlayerPrefs.Save, but Awake does not.
    /// </summary>
    private void UpdateTimeAsked()
    {
        System.DateTime EpochStart = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
        int iEpochTime = (int)(System.DateTime.UtcNow - EpochStart).TotalSeconds;

        m_TimeLastAsked = iEpochTime;

        PlayerPrefs.SetInt(m_TimeLastAskedKey, m_TimeLastAsked);
    }

    /// <summary>
    /// Sets enabled on each Button under the share button group, so during a video the buttons stay
    /// visible but ignore clicks.
    /// </summary>
    private void EnableBottomButtons(bool bEnable)
    {
        GameObject Buttons = m_BottomButtonsNoShare;
        Buttons = m_BottomButtonsShare;

        Button[] ButtonComponents = Buttons.GetComponentsInChildren<Button>();
        for (int i = 0; i < ButtonComponents.Length; ++i)
        {
            ButtonComponents[i].enabled = bEnable;
        }
    }
}
