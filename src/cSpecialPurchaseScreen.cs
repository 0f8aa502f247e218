/*
 * Screen that offers one chosen player for purchase. Show stores the player and moves the game
 * into STATE_SPECIAL_PURCHASE, and OnEnable fills in the character model, name and price from the
 * stored player. Update then relabels the buy button every frame, and UnlockedCharacter forwards
 * the buy press to the player.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cSpecialPurchaseScreen : cScreen 
{
	public TextMeshProUGUI m_PlayerName;
	public TextMeshProUGUI m_PriceText;
	public GameObject m_BuyButton;
	public GameObject m_PlayerNode;

	/// <summary>
	/// Null until Show is called; while null, OnEnable, Update and UnlockedCharacter do nothing.
	/// </summary>
	private cPlayer m_Player = null;

    //////// SINGLETON

    private static cSpecialPurchaseScreen ms_Instance = null;

    public static cSpecialPurchaseScreen GetInstance()
    {
        return ms_Instance;
    }

    void Awake()
    {
        ms_Instance = this;
    }

    void OnDestroy()
    {
        ms_Instance = null;
    }

	// Use this for initialization
	void OnEnable () 
	{
		if(m_Player != null)
		{
			// Show player
			m_PlayerNode.GetComponent<cSimpleCharacterDisplay>().Show(m_Player.gameObject, true);
			m_PlayerName.text = m_Player.m_PlayerName;
			m_PriceText.text = m_Player.GetPrice();
		}
	}

	// Update is called once per frame
	void Update () 
	{
 		// Checked in priority order: an unlocked player shows PLAY, otherwise any purchase in
 		// progress disables the button and shows BUSY, otherwise the button is enabled with the
 		// price.
 		if(m_Player != null)
		 {
		     if(m_Player.IsUnlocked())
		     {
		         m_BuyButton.GetComponent<Button>().interactable = true;
		         m_PriceText.text = "PLAY";
		     }
		     else if(cPlayer.IsPurchasing())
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
		// Stored before the state change so that OnEnable finds the player when the screen is
		// activated.
		m_Player = Player;
		cGame.GetInstance().SetState(eGameState.STATE_SPECIAL_PURCHASE);
	}

	public void UnlockedCharacter()
	{
		if(m_Player != null)
		{
			m_Player.Buy();
		}
	}
}
