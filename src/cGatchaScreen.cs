/*
 * Runs a prize machine screen. Awake takes the machine model from the object manager, places it
 * under m_GatchaNode and finds the node that displays the prize. A small state machine moves from
 * waiting (random prize drawn, buttons reset), to playing (price charged, prize given, animation
 * started), to screenshot, to done (prize spins). LateUpdate drives these moves and plays sounds
 * at set animation frames, and the screen owns the screenshot texture, destroying it on disable or
 * before a new capture.
 */
using ElneRex;
using System.Collections;
using TMPro;
using UnityEngine;

public class cGatchaScreen : cScreen {
    /// <summary>
    /// States run in declaration order during a play; CanExit allows leaving only in waiting or
    /// done.
    /// </summary>
    public enum eState {
        STATE_WAITING,
        STATE_PLAYING,
        STATE_SCREENSHOT,
        STATE_DONE,
    };

    public GameObject m_GatchaNode;
    public GameObject m_BackButton;
    public GameObject m_BuyButton;

    public GameObject m_PostRewardMoneyShare;
    public GameObject m_PostRewardNoMoneyShare;
    public GameObject m_PostRewardMoneyNoShare;
    public GameObject m_PostRewardNoMoneyNoShare;

    public GameObject m_Panel;
    public TextMeshProUGUI m_CoinsText;
    public TextMeshProUGUI m_RewardText;
    public TextMeshProUGUI m_CharacterName;

    public float m_RotationSpeed;
    /// <summary>
    /// Frame numbers are turned into seconds at 30 per second, so frame 45 plays its sound 1.5 s
    /// after the animation starts.
    /// </summary>
    public int m_PullFrame;
    public int m_StopFrame;
    public int m_CharacterFrame;

    private static cGatchaScreen ms_Instance = null;
    public static cGatchaScreen GetInstance() { return ms_Instance; }

    private GameObject m_GatchaMachine;

    /// <summary>
    /// Node inside the machine model where the prize character is shown, and the prize player
    /// object currently drawn.
    /// </summary>
    private GameObject m_PlayerNode;
    private GameObject m_Player;

    private Canvas m_Canvas;

    private eState m_State;

    private Texture2D m_Screenshot;

    /// <summary>
    /// Seconds since playing began; each flag makes its sound play once per play, and waiting
    /// resets them.
    /// </summary>
    private float m_fTimer;
    private bool m_bPlayedPull;
    private bool m_bPlayedStop;
    private bool m_bPlayedCharacter;

    private void Awake() {
        ms_Instance = this;

        m_Canvas = GetComponentInParent<Canvas>();

        m_GatchaMachine = cObjectManager.GetInstance().GetIndividualObject(cObjectManager.eIndividualObjectTypes.INDIVIDUAL_OBJECT_TYPE_GATCHA);
        m_GatchaMachine.transform.SetParent(m_GatchaNode.transform);
        m_GatchaMachine.transform.localPosition = new Vector3(0, 0, -200);
        m_GatchaMachine.transform.localEulerAngles = new Vector3(293.1f, 179.7f, 249.7f);
        m_GatchaMachine.transform.localScale = Vector3.one * 200;
        m_GatchaMachine.SetActive(true);
        // The animation must not start by itself; only entering the playing state starts it.
        m_GatchaMachine.GetComponent<Animation>().playAutomatically = false;
        cObjectManager.SetObjectsLayer(m_GatchaMachine, "3DUI");

        m_PlayerNode = cObjectManager.GetChildObject(m_GatchaMachine, "general_dispenser_imposter");
        // The display component is added only if the node does not already carry one.
        if(m_PlayerNode.GetComponent<cSimpleCharacterDisplay>() == null) {
            m_PlayerNode.AddComponent<cSimpleCharacterDisplay>();
        }
    }

    private void OnDestroy() {
        ms_Instance = null;
    }

    private void OnEnable() {
        // Every enable goes back to waiting, which also draws a new random prize.
        SetState(eState.STATE_WAITING);
    }

    /// <summary>
    /// Frees the captured texture when the screen closes.
    /// </summary>
    private void OnDisable() {
        DeleteScreenshot();
    }

    private void LateUpdate() {
        switch (m_State) {
            case eState.STATE_WAITING: { break; }
            case eState.STATE_PLAYING: {
                    // When the machine animation finishes, the play moves on to the screenshot
                    // state.
                    if (m_GatchaMachine.GetComponent<Animation>().isPlaying == false) {
                        SetState(eState.STATE_SCREENSHOT);
                    } else {
                        m_fTimer += Time.deltaTime;

                        if(!m_bPlayedPull && m_fTimer >= m_PullFrame/30f) {
                            m_bPlayedPull = true;
                            cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.SLOT_MACHINE_PULL, null, true, cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled());
                        }

                        if (!m_bPlayedStop && m_fTimer >= m_StopFrame/30f) {
                            m_bPlayedStop = true;
                            cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.SLOT_MACHINE_STOP, null, true, cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled());
                        }

                        if (!m_bPlayedCharacter && m_fTimer >= m_CharacterFrame/30f) {
                            m_bPlayedCharacter = true;
                            cAudioManager.GetInstance().TryPlaySound(cAudioManager.eSound.STUPID_STING, null, true, cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled());
                        }
                    }

                    break;
                }
            // The screenshot state lasts a single LateUpdate; the capture coroutine started on
            // entry finishes at the end of its own frame.
            case eState.STATE_SCREENSHOT: {
                    SetState(eState.STATE_DONE);
                    break;
                }
            case eState.STATE_DONE: {
                    float Rotation = m_PlayerNode.transform.localEulerAngles.z;
                    // The prize keeps turning about Z by m_RotationSpeed degrees per second.
                    m_PlayerNode.transform.localEulerAngles = new Vector3(0, 0, Rotation + (m_RotationSpeed * Time.deltaTime));
                    break;
                }
        }

        // The coin label updates every frame in any state, so it reflects the charge made on
        // entering play.
        m_CoinsText.text = cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoins().ToString();
    }

    /// <summary>
    /// Going through waiting first rewinds the animation and draws a fresh prize before playing
    /// charges for it.
    /// </summary>
    public void Play() {
        SetState(eState.STATE_WAITING);
        SetState(eState.STATE_PLAYING);
    }

    public bool CanExit() {
        return (m_State == eState.STATE_WAITING || m_State == eState.STATE_DONE);
    }

    public void SelectCharacter() {
        if (m_Player != null) {
            m_Player.GetComponent<cPlayer>().Select();
        }
    }

    public float GetPanelWidth() {
        return (m_Panel.GetComponent<RectTransform>().rect.width - 6) * m_Canvas.scaleFactor;
    }

    public Texture2D GetScreenshot() { return m_Screenshot; }

    public cPlayer GetPlayer() {
        if (m_Player != null) {
            return m_Player.GetComponent<cPlayer>();
        }

        return null;
    }

    /// <summary>
    /// Entering a state runs its setup once; LateUpdate handles the per-frame work.
    /// </summary>
    private void SetState(eState State) {
        m_State = State;

        switch (m_State) {
            case eState.STATE_WAITING: {
                    m_BuyButton.SetActive(true);
                    m_BackButton.SetActive(true);
                    m_PostRewardMoneyShare.SetActive(false);
                    m_PostRewardNoMoneyShare.SetActive(false);
                    m_PostRewardMoneyNoShare.SetActive(false);
                    m_PostRewardNoMoneyNoShare.SetActive(false);
                    m_RewardText.gameObject.SetActive(false);
                    m_CharacterName.gameObject.SetActive(false);
                    m_PlayerNode.transform.localEulerAngles = Vector3.zero;
                    Animation anim = m_GatchaMachine.GetComponent<Animation>();
                    // Sampling the clip at time 0 puts the model back in its first pose before the
                    // animation is stopped.
                    anim.clip.SampleAnimation(anim.gameObject, 0);
                    anim.Stop();

                    // The previous prize is hidden before a new random one is drawn and shown.
                    if(m_Player != null) {
                        m_Player.SetActive(false);
                    }
                    m_Player = cPlayerManager.GetInstance().GetRandomGatchaPlayer();
                    m_PlayerNode.GetComponent<cSimpleCharacterDisplay>().Show(m_Player, false);
                    m_Player.transform.GetChild(0).localEulerAngles = Vector3.zero;
                    m_bPlayedPull = false;
                    m_bPlayedStop = false;
                    m_bPlayedCharacter = false;
                    break;
                }
            case eState.STATE_PLAYING: {
                    // The price is taken from the coins unless the test flag is set.
                    if (!cGame.GetInstance().m_TestGatcha) {
                        cSaveDataComponent_Player.GetInstance().GetSaveData().AddCoins(-cRemoteVariables.GetInstance().m_GatchaPrice, false);
                    }
                    m_BuyButton.SetActive(false);
                    m_BackButton.SetActive(false);
                    m_PostRewardMoneyShare.SetActive(false);
                    m_PostRewardNoMoneyShare.SetActive(false);
                    m_PostRewardMoneyNoShare.SetActive(false);
                    m_PostRewardNoMoneyNoShare.SetActive(false);
                    m_RewardText.gameObject.SetActive(false);
                    m_CharacterName.gameObject.SetActive(false);

                    cPlayer GatchaPlayer = m_Player.GetComponent<cPlayer>();
                    GatchaPlayer.SetGreyscale(false);
                    // Give returning false is shown as Try Again. Analytics receives the price,
                    // the prize name and that result.
                    bool bTryAgain = !GatchaPlayer.Give("Gatcha Machine");
                    if (bTryAgain) {
                        m_RewardText.text = "Try Again";
                    } else {
                        m_RewardText.text = "You've Won!";
                    }

                    cAnalyticsManager.GetInstance().UsedGatcha(cRemoteVariables.GetInstance().m_GatchaPrice, GatchaPlayer.m_PlayerName, bTryAgain);

                    m_GatchaMachine.GetComponent<Animation>().Play();
                    m_fTimer = 0;

                    break;
                }
            case eState.STATE_SCREENSHOT: {
                    m_RewardText.gameObject.SetActive(true);
                    m_CharacterName.gameObject.SetActive(true);
                    m_CharacterName.text = GetPlayer().m_PlayerName;
                    StartCoroutine(TakeScreenshot());
                    break;
                }
            case eState.STATE_DONE: {
                    m_BackButton.SetActive(true);

                    // The post-reward panel depends on whether the coins cover another play or the
                    // test flag is set.
                    if (cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoins() >= cRemoteVariables.GetInstance().m_GatchaPrice || cGame.GetInstance().m_TestGatcha) {
                        m_PostRewardMoneyShare.SetActive(true);
                        m_PostRewardNoMoneyShare.SetActive(false);
                    } else {
                        m_PostRewardMoneyShare.SetActive(false);
                        m_PostRewardNoMoneyShare.SetActive(true);
                    }

                    break;
                }
        }
    }

    /// <summary>
    /// Deleting first means the screen holds at most one screenshot texture.
    /// </summary>
    private IEnumerator TakeScreenshot() {
        DeleteScreenshot();

        //New Unity 5.6 requirement. We need to wait for the camera to finish writing to the screen
        yield return new WaitForEndOfFrame();

        //Now we can take a screen shot and save it off.
        m_Screenshot = FatApp.GetInstance().TakeScreenshot();
    }

    private void DeleteScreenshot() {
        if(m_Screenshot != null) {
            // DestroyImmediate frees the texture at once, and GC.Collect runs only when a texture
            // was actually released.
            Object.DestroyImmediate(m_Screenshot);
            m_Screenshot = null;
            System.GC.Collect();
        }
    }
}
