/*
 * Presents one character for purchase, with its name, a price and a reward amount taken from
 * remote variables. The button label is refreshed every frame: PLAY once the character is
 * unlocked, BUSY while any purchase is running, otherwise the price. While exactly one loaned play
 * remains, the reward coin icon flashes. Closing the panel reports the outcome to analytics.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class cLoanPurchase : MonoBehaviour
{
    public TextMeshProUGUI m_PlayerName;
    public TextMeshProUGUI m_PriceText;
    public GameObject m_BuyButton;
    public GameObject m_PlayerNode;

    public TextMeshProUGUI m_RewardText;
    public float m_FlashTime;
    private GameObject m_RewardCoin;
    private float m_fTimer = 0.0f;

    protected cPlayer m_Player;

    private static cLoanPurchase ms_Instance = null;

    public static cLoanPurchase GetInstance()
    {
        return ms_Instance;
    }

    void Awake()
    {
        ms_Instance = this;

        // The first child of the reward text object is taken as the coin icon that flashes.
        m_RewardCoin = m_RewardText.gameObject.transform.GetChild(0).gameObject;
    }

    void OnDestroy()
    {
        ms_Instance = null;
    }

    private void OnEnable()
    {
        m_fTimer = 0.0f;
        // The icon is made visible again on each enable because flashing may have left it hidden.
        m_RewardCoin.SetActive(true);
        m_RewardText.text = cRemoteVariables.GetInstance().m_LoanPurchaseReward.ToString();
    }

    private void OnDisable()
    {
        // Analytics are sent only after Show has set a player, and they include how many times the
        // loaned character has been played.
        if (m_Player != null)
        {
            cAnalyticsManager clAnalyticsManager = cAnalyticsManager.GetInstance();
            if (clAnalyticsManager != null)
            {
                clAnalyticsManager.LoanPurchaseTracking(m_Player.IsUnlocked(), "Character", m_Player.m_PlayerName,
                    cSaveDataComponent_Player.GetInstance().GetSaveData().GetLoanedCharacterPlays());
            }
        }
    }

    void Update()
    {
        if (m_Player != null)
        {
            // The order of checks matters: an unlocked character shows PLAY even while some other
            // purchase is in progress.
            if (m_Player.IsUnlocked())
            {
                m_BuyButton.GetComponent<Button>().interactable = true;
                m_PriceText.text = "PLAY";
            }
            else if (cPlayer.IsPurchasing())
            {
                m_BuyButton.GetComponent<Button>().interactable = false;
                m_PriceText.text = "BUSY";
            }
            else
            {
                m_BuyButton.GetComponent<Button>().interactable = true;
                m_PriceText.text = m_Player.GetPrice();
            }
        }

        // Outside this case the icon keeps whatever visibility it was last given. Subtracting the
        // flash time keeps the leftover time, so with 0.25 the icon toggles evenly four times a
        // second.
        if (cPlayerLoans.GetInstance().GetRemainingPlays() == 1)
        {
            m_fTimer += Time.deltaTime;

            if(m_fTimer >= m_FlashTime)
            {
                m_RewardCoin.SetActive(!m_RewardCoin.activeSelf);
                m_fTimer -= m_FlashTime;
            }
        }
    }

    public void Show(cPlayer Player)
    {
        gameObject.SetActive(true);

        m_Player = Player;
        m_PlayerNode.GetComponent<cSimpleCharacterDisplay>().Show(Player.gameObject, true);
        m_PlayerName.text = m_Player.m_PlayerName;
        m_PriceText.text = m_Player.GetPrice();
    }

    public void ButtonAction()
    {
        // Taps are ignored while any purchase runs, so a second tap cannot start another purchase.
        if (!cPlayer.IsPurchasing())
        {
            if (m_Player.IsUnlocked())
            {
                m_Player.Select();
                cGame.GetInstance().Reset();
            }
            else
            {
                cShareScreen.ms_NextState = eGameState.STATE_DEAD;
                m_Player.Buy();
            }
        }
    }
} // class cLoanPurchase
