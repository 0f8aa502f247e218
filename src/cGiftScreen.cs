/*
 * Runs the free-gift reveal. A chest model is fetched once from the object manager, parented under
 * m_GiftNode and drawn on the 3DUI layer. A three-state machine then drives it: enabling resets to
 * waiting, and Play opens the chest. Update polls the chest animation until it stops. Entering the
 * done state pays out coins, collects the gift and shows the continue button, and from then on the
 * next-gift countdown text is refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class cGiftScreen : cScreen
{
    public enum eState
    {
        STATE_WAITING = 0,
        STATE_PLAYING,
        STATE_DONE
    }

	public GameObject		m_GiftNode;
	public GameObject		m_BackButton;
	public GameObject		m_BuyButton;
	public GameObject		m_ContinueButton;
	public GameObject		m_Panel;
    public TextMeshProUGUI  m_RewardText;
    public TextMeshProUGUI  m_NextGiftText;

    /// <summary>
    /// Chest hierarchy taken from the object manager in Awake. The chest child carries the
    /// Animation polled in Update, and the two particle children are switched on only while the
    /// chest opens.
    /// </summary>
    private GameObject		m_GiftBox;
    private GameObject		m_GiftBoxChest;
	private GameObject		m_GiftBoxParticles;
	private GameObject		m_GiftBoxParticles2;
	private Canvas			m_Canvas;
	private eState			m_State;

    //-----------------------------------------------------------------------------
    // Singleton
    //-----------------------------------------------------------------------------
    private static cGiftScreen ms_Instance = null;
    public static cGiftScreen GetInstance()
    {
        return ms_Instance;
    }

    //-----------------------------------------------------------------------------
    // cScreen interface
    //-----------------------------------------------------------------------------
    void Awake()
    {
        ms_Instance = this;
		m_Canvas = GetComponentInParent<Canvas>();

		m_GiftBox = cObjectManager.GetInstance().GetIndividualObject(cObjectManager.eIndividualObjectTypes.INDIVIDUAL_OBJECT_TYPE_GIFT);
		m_GiftBoxChest = cObjectManager.GetChildObject(m_GiftBox, "general_chest_animated");
		m_GiftBoxParticles = cObjectManager.GetChildObject(m_GiftBox, "PFX_general_chest_particle_system");
		m_GiftBoxParticles2 = cObjectManager.GetChildObject(m_GiftBox, "PFX_general_chest_particle_system_2");
		m_GiftBox.transform.SetParent(m_GiftNode.transform);
		m_GiftBox.transform.localPosition = new Vector3(0.0f, 0.0f, -300.0f);
		m_GiftBox.transform.localEulerAngles = new Vector3(350.1f, 59.7f, 343.3f);
		m_GiftBox.transform.localScale = Vector3.one;
		m_GiftBox.SetActive(true);
		// With automatic play off, the chest stays closed until SetState(STATE_PLAYING) calls Play
		// on it.
		m_GiftBoxChest.GetComponent<Animation>().playAutomatically = false;
		cObjectManager.SetObjectsLayer(m_GiftBox, "3DUI");
    }

    void OnDestroy()
    {
        ms_Instance = null;
    }

    void OnEnable()
    {
		SetState(eState.STATE_WAITING);
    }

    void OnDisable()
    {
		// Particles are hidden here because only the PLAYING step turns them on and the WAITING
		// step never turns them off.
		m_GiftBoxParticles.SetActive(false);
		m_GiftBoxParticles2.SetActive(false);
    }

    void Update() 
    {
        switch (m_State)
        {
			case eState.STATE_WAITING:
				break;

			case eState.STATE_PLAYING:
				// Polled every frame. The first frame after the clip ends moves to DONE, so the
				// payout in SetState runs once per opening.
				if (!m_GiftBoxChest.GetComponent<Animation>().isPlaying)
				{
					SetState(eState.STATE_DONE);
				}
				break;

			case eState.STATE_DONE:
				// Rewritten every frame so the countdown ticks down. It replaces the plain time
				// set on entering DONE with the same time plus a suffix.
				m_NextGiftText.text = cUtils.ConvertSecondsToString(cFreeGiftManager.GetInstance().GetTimeToNextFreeGift()) + " until next free gift";
				break;
        }
    }

    //-----------------------------------------------------------------------------
    // Public interface
    //-----------------------------------------------------------------------------
	public void Play()
	{
		// Going through WAITING first samples the chest back to frame 0 and restores the buttons,
		// so a repeated Play starts from a closed chest.
		SetState(eState.STATE_WAITING);
		SetState(eState.STATE_PLAYING);
	}

	public bool CanExit()
	{
		// Exit is blocked only while the chest animation runs; both waiting and done allow
		// leaving.
		return m_State != eState.STATE_PLAYING;
	}

	public float GetPanelWidth()
	{
		// Gives the width in screen pixels. For example, a 400-unit panel on a canvas with
		// scaleFactor 2 gives (400 - 6) * 2 = 788.
		return (m_Panel.GetComponent<RectTransform>().rect.width - 6) * m_Canvas.scaleFactor;
	}

    //-----------------------------------------------------------------------------
    // Internal
    //-----------------------------------------------------------------------------
	private void SetState(eState State)
	{
		m_State = State;
		switch (m_State)
        {
			case eState.STATE_WAITING:
				// The reward text is filled now but stays hidden until DONE shows it.
				m_RewardText.text = cFreeGiftManager.GetInstance().GetFreeGiftAmount().ToString();
				m_BackButton.SetActive(true);
				m_BuyButton.SetActive(true);
				m_RewardText.gameObject.SetActive(false);
				m_NextGiftText.gameObject.SetActive(false);
				m_ContinueButton.SetActive(false);
				m_GiftBox.SetActive(true);
				Animation animation = m_GiftBoxChest.GetComponent<Animation>();
				// Sampling at time 0 and then stopping leaves the chest posed on its first frame
				// without the animation running.
				animation.clip.SampleAnimation(animation.gameObject, 0.0f);
				animation.Stop();
				break;

			case eState.STATE_PLAYING:
				m_BackButton.SetActive(false);
				m_BuyButton.SetActive(false);
				m_GiftBoxChest.GetComponent<Animation>().Play();
				m_GiftBoxParticles.SetActive(true);
				m_GiftBoxParticles2.SetActive(true);
				break;

			case eState.STATE_DONE:
				// The coin amount is read for the shower before CollectGift is called.
				gameObject.GetComponent<cCoinSpaff>().SpaffCoins(cFreeGiftManager.GetInstance().GetFreeGiftAmount(), false);
				cFreeGiftManager.GetInstance().CollectGift();
				m_RewardText.gameObject.SetActive(true);
				m_NextGiftText.gameObject.SetActive(true);
				m_ContinueButton.SetActive(true);
				m_NextGiftText.text = cUtils.ConvertSecondsToString(cFreeGiftManager.GetInstance().GetTimeToNextFreeGift());
				cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.COIN_SHOWER, null, true, cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled());
				break;
		}
	}
}
