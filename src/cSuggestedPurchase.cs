/*
 * Shows one character with its name and a buy button. The button selects the character and resets
 * the game when it is unlocked, otherwise it starts a purchase. Each frame the label and button
 * state are rebuilt from the unlock state and the shared purchasing flag. Closing the panel tells
 * analytics whether the character ended up unlocked.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class cSuggestedPurchase : MonoBehaviour
{
    public TextMeshProUGUI m_PlayerName;
    public TextMeshProUGUI m_PriceText;
    public GameObject m_BuyButton;
    public GameObject m_PlayerNode;

    protected cPlayer m_Player;

    private void OnDisable()
    {
        // Nothing is reported until Show has set a player. The player is kept after that, so each
        // later disable reports again.
        if (m_Player != null)
        {
            cAnalyticsManager clAnalyticsManager = cAnalyticsManager.GetInstance();
            if (clAnalyticsManager != null)
            {
                clAnalyticsManager.SuggestedPurchaseTracking(m_Player.IsUnlocked(), "Character", m_Player.m_PlayerName);
            }
        }
    }

    void Update()
    {
        if (m_Player != null)
        {
            // An unlocked character shows PLAY even if another purchase is in progress.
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
    }

    public void Show(cPlayer Player)
    {
        gameObject.SetActive(true);

        m_Player = Player;
        m_PlayerNode.GetComponent<cSimpleCharacterDisplay>().Show(Player.gameObject, true);
        m_PlayerName.text = m_Player.m_PlayerName;
        m_PriceText.text = m_Player.GetPrice();
    }

    public void Buy()
    {
        // Taps are ignored while any purchase is in progress.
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
} // class cSuggestedPurchase
