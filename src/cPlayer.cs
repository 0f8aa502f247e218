/*
 * Drives one selectable character: its model, its optional particle effect, its camera effects and
 * its store unlock state. Awake caches the model child, its collider and the inspector
 * camera-effect flags. A caller then picks a role with SetUICharacter, which creates either the
 * menu effect or the in-game effect. OnEnable shows, hides or reparents that effect and, in game,
 * starts the flagged camera effects, while OnPlay, OnDeath, Reset and OnPositionReset follow the
 * run. Unlock state comes from store balances or purchase save data, and purchases report back
 * through three callbacks that share one static in-progress flag.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using UnityEngine.UI;
using Soomla.Store;
using Soomla;
using ElneRex.Store;
using ElneRex.SaveData;

public class cPlayer : MonoBehaviour, iStoreItem
{
    #region Fields
    [Header("Properties")]

    public string m_PlayerName;
    public Color m_PrimaryColor;
    public Color m_SecondaryColor;
    public bool m_RandomCharacter;
    public bool m_CreditCharacter;
    public bool m_SpecialCharacter;
    public string m_UnlockKey;
    public int m_PurchaseBonus;
    public bool m_Free;
    public bool m_UnlockPotoGold;

    [Header("Effects")]

    public GameObject m_ScreenEffectTemplate;
    public GameObject m_PlayerEffectTemplate;
    public GameObject m_UIEffectTemplate;
    public bool m_RetainPlayerEffectHeight;
    public bool m_RetainPlayerEffectLateral;
    public float m_CharacterSelectScaleMultiplier = 1.0f;

    [Header("Camera Effects")]
    public bool m_VignetteDarken = false;
    public bool m_VignetteVHS = false;
    public bool m_VignetteDoubleVision = false;
    public bool m_VignetteAlien = false;
    public bool m_BloomLuna = false;
    public bool m_BloomAsh = false;
    public bool m_BloomDisco = false;
    public bool m_VortexDrunkDistort = false;
    public bool m_Fishbowl = false;
    public bool m_SepiaStandard = false;
    public bool m_ContrastCorrupted = false;
    public bool m_ScreenRainbow = false;
    public bool m_ScreenRed = false;
    public bool m_ScreenSteam = false;
    public bool m_ScreenGreen = false;
    public bool m_ScreenBlue = false;
    public bool m_ScreenGinger = false;
    public bool m_BlurDrunk = false;
    public bool m_NoiseScratchesVHS = false;
    public bool m_Underwater = false;
    public bool m_GrayscaleDeath = false;

    [Header("Ground")]

    public cMaterialManager.eMaterials m_GroundMaterial;

    /// <summary>
    /// Default colour, intensity and range for a light tied to this character; none of them is read
    /// in this class.
    /// </summary>
    public Color m_LightColour = new Color(0.9647059f, 0.7921569f, 0.48235294f, 1.0f);
    public float m_LightIntensity = 3.0f;
    public float m_LightRange = 10.0f;

    GameObject m_PlayerObject;
    int m_ID;
    int m_Index;
    BoxCollider m_Collider;
    /// <summary>
    /// Holds one slot per camera-effect flag above. Each slot's index is the effect number passed
    /// to cGameCamera.StartEffect, so the order written in Awake must match the camera's numbering.
    /// </summary>
    bool[] m_CameraEffects = new bool[21];

    bool m_bUICharacter = false;
    GameObject m_ScreenEffect;
    GameObject m_PlayerEffect;
    /// <summary>
    /// Local position of the in-game effect template, recorded before parenting; LateUpdate adds it
    /// to the player's position when the effect is detached.
    /// </summary>
    Vector3 m_PlayerEffectOffset;

    /// <summary>
    /// Static, so it is shared by every character: one purchase in flight marks all of them as
    /// purchasing until a success or failure callback clears it.
    /// </summary>
    static bool ms_bPurchasing = false;

    #endregion Fields

    #region MonoBehaviour

    /// <summary>
    /// Assumes the model is the first child and carries a BoxCollider; a prefab without either
    /// throws here. The collider's centre and size are overwritten whatever the prefab set.
    /// </summary>
    void Awake()
    {
        m_PlayerObject = transform.GetChild(0).gameObject;
        m_Collider = m_PlayerObject.GetComponent<BoxCollider>();
        m_Collider.center = new Vector3(0.0f, 0.0f, 0.5f);
        m_Collider.size = new Vector3(0.37f, 0.255f, 1.0f);

        // The flags are copied once, so changing the public bools after Awake has no effect on
        // which camera effects start.
        m_CameraEffects[0] = m_VignetteDarken;
        m_CameraEffects[1] = m_VignetteVHS;
        m_CameraEffects[2] = m_VignetteDoubleVision;
        m_CameraEffects[3] = m_VignetteAlien;
        m_CameraEffects[4] = m_BloomLuna;
        m_CameraEffects[5] = m_BloomAsh;
        m_CameraEffects[6] = m_BloomDisco;
        m_CameraEffects[7] = m_VortexDrunkDistort;
        m_CameraEffects[8] = m_Fishbowl;
        m_CameraEffects[9] = m_SepiaStandard;
        m_CameraEffects[10] = m_ContrastCorrupted;
        m_CameraEffects[11] = m_ScreenRainbow;
        m_CameraEffects[12] = m_ScreenRed;
        m_CameraEffects[13] = m_ScreenSteam;
        m_CameraEffects[14] = m_ScreenGreen;
        m_CameraEffects[15] = m_ScreenBlue;
        m_CameraEffects[16] = m_ScreenGinger;
        m_CameraEffects[17] = m_BlurDrunk;
        m_CameraEffects[18] = m_NoiseScratchesVHS;
        m_CameraEffects[19] = m_Underwater;
        m_CameraEffects[20] = m_GrayscaleDeath;
    }

    void OnEnable()
    {
        bool showPlayerEffect = true;
        bool parentToPlayer = true;

        // In menus the effect is hidden in the gatcha state, and hidden for a locked character
        // unless the special-purchase screen is showing it.
        if (m_bUICharacter)
        {
            if (cGame.GetInstance().GetState() == eGameState.STATE_GATCHA)
            {
                showPlayerEffect = false;
            }
            else if (IsUnlocked() == false && cGame.GetInstance().GetState() != eGameState.STATE_SPECIAL_PURCHASE)
            {
                showPlayerEffect = false;
            }
        }
        else
        {
            cGameCamera gameCamera = cGameCamera.GetInstance();
            if (cGame.m_EnableLoansAndEffects == true && gameCamera != null)
            {
                // Clears whatever the previous character left running before starting this one's
                // flags, so effects from two characters never stack.
                gameCamera.ResetEffects();
                for (int Effect = 0; Effect < m_CameraEffects.Length; ++Effect)
                {
                    if (m_CameraEffects[Effect] == true)
                    {
                        gameCamera.StartEffect(Effect);
                    }
                }
            }

            cScreenEffects screenEffects = cScreenEffects.GetInstance();
            if (cGame.m_EnableLoansAndEffects == true && screenEffects != null)
            {
                screenEffects.Activate(this);
            }

            // A height-retaining effect is moved up to the grandparent so it no longer inherits
            // the player's transform; LateUpdate then places it each frame.
            if (m_RetainPlayerEffectHeight)
            {
                parentToPlayer = false;
            }
        }

        if (m_PlayerEffect != null)
        {
            m_PlayerEffect.SetActive(showPlayerEffect);

            if (parentToPlayer == true)
            {
                // SetParent with false keeps the effect's local position, so it sits at the same
                // offset from whichever parent it gets.
                m_PlayerEffect.transform.SetParent(transform, false);
            }
            else if (transform.parent != null && transform.parent.parent != null)
            {
                m_PlayerEffect.transform.SetParent(transform.parent.parent, false);
            }
        }
    }

    void OnDisable()
    {
        if (m_PlayerEffect != null)
        {
            m_PlayerEffect.SetActive(false);
        }
    }

    void LateUpdate()
    {
        // Only detached in-game effects are repositioned. Height always stays at the recorded
        // offset; depth follows the player's z, and x follows the player unless lateral position
        // is retained too. For example, with offset (0, 1, 2) and player at (3, 5, 10), the effect
        // goes to (3, 1, 12), or to (0, 1, 12) when lateral is retained.
        if (m_RetainPlayerEffectHeight && !m_bUICharacter && m_PlayerEffect != null)
        {
            if (m_RetainPlayerEffectLateral)
            {
                m_PlayerEffect.transform.localPosition = new Vector3(m_PlayerEffectOffset.x, m_PlayerEffectOffset.y, transform.position.z + m_PlayerEffectOffset.z);
            }
            else
            {
                m_PlayerEffect.transform.localPosition = new Vector3(transform.position.x + m_PlayerEffectOffset.x, m_PlayerEffectOffset.y, transform.position.z + m_PlayerEffectOffset.z);
            }
        }
    }

    #endregion MonoBehaviour

    #region Public Methods & Functions

    /// <summary>
    /// Brings the model back after OnDeath and hides the effect until OnPlay shows it again.
    /// </summary>
    public void Reset()
    {
        m_PlayerObject.SetActive(true);
        if (m_PlayerEffect != null)
        {
            m_PlayerEffect.SetActive(false);
        }
    }

    /// <summary>
    /// The effect is shown one frame-end later, not here.
    /// </summary>
    public void OnPlay()
    {
        StartCoroutine(StartPlayerEffect());
    }

    public void OnDeath()
    {
        // The model is hidden, but the effect object stays active and its particle systems are
        // only stopped.
        m_PlayerObject.SetActive(false);
        if (m_PlayerEffect != null)
        {
            ParticleSystem[] particles = m_PlayerEffect.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particles.Length; ++i)
            {
                particles[i].Stop();
            }
        }
    }

    public void OnPositionReset(float fOffset)
    {
        // Trails are cleared on any shift, so a trail is not drawn across the jump.
        if (fOffset != 0.0f)
        {
            StartCoroutine(ResetTrails());
        }
    }

    public BoxCollider GetCollider()
    {
        return this.m_Collider;
    }

    public int GetID()
    {
        return this.m_ID;
    }

    public void SetID(int ID)
    {
        this.m_ID = ID;
    }

    public int GetIndex()
    {
        return this.m_Index;
    }

    public void SetIndex(int Index)
    {
        this.m_Index = Index;
    }

    public bool IsUICharacter()
    {
        return m_bUICharacter;
    }

    /// <summary>
    /// Does nothing for a character with no cGreyscaleObject on its model; AddGreyScaleScript adds
    /// one only for UI characters.
    /// </summary>
    public void SetGreyscale(bool bGreyscale)
    {
        cGreyscaleObject greyscale = m_PlayerObject.GetComponent<cGreyscaleObject>();
        if (greyscale != null)
        {
            greyscale.SetGreyscale(bGreyscale);
        }
    }

    /// <summary>
    /// Needs to run before the character is enabled, since OnEnable only shows, hides or moves the
    /// effect this method creates. Both branches create effects only when
    /// cGame.m_EnableLoansAndEffects is set.
    /// </summary>
    public void SetUICharacter(bool bUICharacter)
    {
        m_bUICharacter = bUICharacter;

        if (bUICharacter)
        {
            if (cGame.m_EnableLoansAndEffects == true && m_UIEffectTemplate != null)
            {
                m_PlayerEffect = GameObject.Instantiate(m_UIEffectTemplate);
                m_PlayerEffect.transform.SetParent(transform, false);
                m_PlayerEffect.SetActive(false);
            }

            if (m_PlayerEffect != null)
            {
                // Passing true also finds particle systems on inactive children, so every system
                // in the UI effect gets a scaler even though the effect is inactive.
                ParticleSystem[] particles = m_PlayerEffect.GetComponentsInChildren<ParticleSystem>(true);
                for (int i = 0; i < particles.Length; ++i)
                {
                    cParticleSystemScaler.Create(particles[i]);
                }

                m_PlayerEffect.SetActive(false);
            }

            AddGreyScaleScript();
        }
        else
        {
            if (cGame.m_EnableLoansAndEffects == true && m_PlayerEffectTemplate != null)
            {
                m_PlayerEffect = GameObject.Instantiate(m_PlayerEffectTemplate);
                // Read before SetParent, which keeps local position, so the offset is the
                // template's own local position.
                m_PlayerEffectOffset = m_PlayerEffect.transform.localPosition;
                m_PlayerEffect.transform.SetParent(transform, false);
                m_PlayerEffect.SetActive(false);
            }
        }
    }

    public void Select()
    {
        // The selection is written to save data and saved to disk at once.
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetSelectedCharacter(GetID());
        ElneRex.SaveData.cSaveDataManager.GetInstance().SaveGame();
    }

    public bool IsLoaned()
    {
        return m_ID == cSaveDataComponent_Player.GetInstance().GetSaveData().GetLoanedCharacter();
    }

    /// <summary>
    /// The checks run in order. Screenshot builds, the all-characters-unlocked switch and free
    /// characters are unlocked at once. A character with an unlock key that resolves to a store
    /// item is unlocked only with a positive store balance, and any exception from the store counts
    /// as locked. A key that resolves to no item falls through, like a key-less character, to the
    /// purchase save data for m_ID.
    /// </summary>
    public bool IsUnlocked()
    {
        if (cGame.GetInstance().m_ScreenshotBuild || cGame.GetInstance().m_CharactersUnlocked || m_Free)
        {
            return true;
        }

        if (string.IsNullOrEmpty(m_UnlockKey) == false)
        {
            try
            {
                VirtualItem item = StoreInfo.GetItemByItemId(m_UnlockKey);
                if (item != null)
                {
                    int Balance = cFatStoreManager.GetInstance().GetItemBalance(m_UnlockKey);
                    return Balance > 0;
                }
            }
            catch
            {
                return false;
            }
        }

        if (!m_Free)
        {
            return cSaveDataComponent_Purchases.GetInstance().GetSaveData().IsUnlocked(m_ID);
        }

        return true;
    }

    /// <summary>
    /// Starts a purchase only when the key resolves to a store item; a missing key, an unknown item
    /// or a store exception does nothing and reports nothing.
    /// </summary>
    public void Buy()
    {
        if (string.IsNullOrEmpty(m_UnlockKey) == false)
        {
            try
            {
                VirtualItem item = StoreInfo.GetItemByItemId(m_UnlockKey);
                if (item != null)
                {
                    PurchaseItem();
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Checks only that a key is set, not that the store knows the item, so CanBuy can be true
    /// while Buy does nothing.
    /// </summary>
    public bool CanBuy()
    {
        return string.IsNullOrEmpty(m_UnlockKey) == false;
    }

    /// <summary>
    /// Returns true whenever the character was locked at the call, whichever branch ran, and false
    /// if it was already unlocked. Keyed characters are granted through the store with the given
    /// reason; key-less ones are unlocked in purchase save data. Achievements are refreshed in both
    /// cases.
    /// </summary>
    public bool Give(string Reason)
    {
        if (IsUnlocked() == false)
        {
            if (string.IsNullOrEmpty(m_UnlockKey) == false)
            {
                try
                {
                    VirtualItem item = StoreInfo.GetItemByItemId(m_UnlockKey);
                    if (item != null)
                    {
                        cFatStoreManager.GetInstance().GiveItemForFreeIfNotOwned(m_UnlockKey, Reason, false, false);
                        cAnalyticsManager.GetInstance().CharacterUnlocked(false, m_PlayerName);
                    }
                }
                catch
                {
                }
            }
            else if (m_Free == false)
            {
                cSaveDataComponent_Purchases.GetInstance().GetSaveData().Unlock(m_ID);
            }

            cAchievements.GetInstance().UpdateAchievements();

            return true;
        }

        return false;
    }

    public string GetPrice()
    {
        // The second argument is the text returned when the store gives no cost for the key.
        return cFatStoreManager.GetInstance().GetItemCost(this.m_UnlockKey, "£0.79");
    }

    public void PurchaseItem()
    {
        // The three callbacks are this instance's methods, so the outcome is applied to the
        // character that started the purchase.
        cFatStoreManager.GetInstance().StartPurchaseItem(m_UnlockKey, true, new cFatStoreManager.StartPurchaseCallback(OnPurchaseStart), new cFatStoreManager.SuccessfulPurchaseCallback(OnPurchaseSuccess), new cFatStoreManager.FailedPurchaseCallback(OnPurchaseFailed));
    }

    public void OnPurchaseStart()
    {
        ms_bPurchasing = true;
    }

    public void OnPurchaseSuccess()
    {
        ms_bPurchasing = false;

        cAnalyticsManager.GetInstance().CharacterUnlocked(true, m_PlayerName);
        cCharacterSelectScreen characterSelectScreen = cCharacterSelectScreen.GetInstance();
        if (characterSelectScreen != null)
        {
            characterSelectScreen.OnCharacterUnlocked();
        }
        cPlayerManager.SetLastPurchaseID(GetID());

        // Buying a loaned character pays the remote loan-purchase reward and clears the loan by
        // setting the loaned character to 0.
        if (IsLoaned())
        {
            cSaveDataComponent_Player.GetInstance().GetSaveData().AddCoins(cRemoteVariables.GetInstance().m_LoanPurchaseReward, false);
            cSaveDataComponent_Player.GetInstance().GetSaveData().SetLoanedCharacter(0);
        }

        // Shows the menu effect that OnEnable hid while the character was locked.
        if (m_PlayerEffect != null && m_bUICharacter)
        {
            m_PlayerEffect.SetActive(true);
        }

        if (m_PurchaseBonus > 0)
        {
            cSaveDataComponent_Player.GetInstance().GetSaveData().AddCoins(m_PurchaseBonus, false);
        }

        cAchievements.GetInstance().UpdateAchievements();
        cGame.GetInstance().SetState(eGameState.STATE_SHARE);
        // Saving last persists the coins, loan change and unlock together with the state change.
        cSaveDataManager.GetInstance().SaveGame();
    }

    public void OnPurchaseFailed()
    {
        ms_bPurchasing = false;
    }

    public static bool IsPurchasing()
    {
        return ms_bPurchasing;
    }

    /// <summary>
    /// The effect is created inactive and unparented; GetScreenEffect returns null until this has
    /// run with a template set.
    /// </summary>
    public void CreateScreenEffect()
    {
        if (m_ScreenEffectTemplate != null)
        {
            m_ScreenEffect = GameObject.Instantiate(m_ScreenEffectTemplate);
            m_ScreenEffect.SetActive(false);
        }
    }

    public GameObject GetScreenEffect()
    {
        return m_ScreenEffect;
    }

    private IEnumerator StartPlayerEffect()
    {
        if (m_PlayerEffect != null)
        {
            // Waiting for the end of the frame lets the player's new position settle before the
            // effect appears, and ResetTrails then clears any trail drawn from the old spot.
            yield return new WaitForEndOfFrame();

            m_PlayerEffect.SetActive(true);
            StartCoroutine(ResetTrails());
        }
    }

    IEnumerator ResetTrails()
    {
        if (m_PlayerEffect != null)
        {
            // Only the first active TrailRenderer under the effect is cleared.
            TrailRenderer trail = m_PlayerEffect.GetComponentInChildren<TrailRenderer>();
            if (trail != null)
            {
                // Setting time to zero drops every trail point; the saved length is restored after
                // the frame so the trail grows again from the current position.
                float time = trail.time;
                trail.time = 0.0f;

                yield return new WaitForEndOfFrame();

                trail.time = time;
            }
        }
    }

    /// <summary>
    /// Adds the greyscale component only if it is missing, and always leaves the model in colour.
    /// </summary>
    private void AddGreyScaleScript()
    {
        cGreyscaleObject greyscale = m_PlayerObject.GetComponent<cGreyscaleObject>();
        if (greyscale == null)
        {
            greyscale = m_PlayerObject.AddComponent<cGreyscaleObject>();
        }
        greyscale.SetGreyscale(false);
    }

    #endregion Public Methods & Functions
}
