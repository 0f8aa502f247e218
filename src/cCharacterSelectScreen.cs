/*
 * Builds a horizontally scrolling carousel with one slot per character in the player manager's
 * character-select list. Awake stretches the container and lays out a copy of the template per
 * character at a fixed step. OnEnable moves each player object into its slot, greys out locked
 * ones and jumps to the last purchased or currently selected character. Each frame, Update snaps
 * the scroll to a slot once a drag slows down, scales and spins characters by their distance from
 * the screen centre, and refreshes the name, counter and buttons. OnDrag, DragEnd and Scroll
 * change the snapping state, and m_Target is the slot the select and buy actions act on.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class cCharacterSelectScreen : MonoBehaviour {
    public GameObject m_Panel;
    public GameObject m_CharacterContainer;
    public GameObject m_CharacterTemplate;
    public TextMeshProUGUI m_CharacterName;
    public TextMeshProUGUI m_CharacterCount;
    public GameObject m_LeftButton;
    public GameObject m_RightButton;
    public GameObject m_PurchaseButton;
    public GameObject m_SpecialPurchaseButton;
    public GameObject m_SelectButton;
    public GameObject m_DevCharacter;
    public TextMeshProUGUI m_CharacterPrice;
    public TextMeshProUGUI m_CharacterOwned;
    /// <summary>
    /// Horizontal scroll velocity below which Update starts a snap after a drag has ended.
    /// </summary>
    public float m_StartSnapSpeed;

    /// <summary>
    /// Degrees per second the centred character spins, and the seconds the scroll must stay still
    /// before spinning starts.
    /// </summary>
    public float m_RotationSpeed;
    public float m_RotationDelay;

    private static cCharacterSelectScreen ms_Instance = null;
    public static cCharacterSelectScreen GetInstance() { return ms_Instance; }

    private Canvas m_Canvas;
    private ScrollRect m_ScrollRect;

    /// <summary>
    /// Distance between slot centres, which is the template width plus m_SpaceAddition;
    /// m_TotalWidth is the distance from the first slot centre to the last.
    /// </summary>
    private float m_StepSize;
    private float m_TotalWidth;

    /// <summary>
    /// Container width before Awake stretches it; the first slot sits at half of this.
    /// </summary>
    private float m_fCharacterContainerStartWidth;

    /// <summary>
    /// Set once a snap target has been chosen, so Update does not choose again until the next drag
    /// clears it.
    /// </summary>
    private bool m_StartedSnap;
    public float m_SnapSpeed = 4;
    public bool m_SnapInH = true;

    /// <summary>
    /// m_LerpH is true while easing toward m_TargetH, a 0..1 normalized position; m_Target is the
    /// slot index that the buttons act on.
    /// </summary>
    private bool m_LerpH;
    private float m_TargetH;
    private int m_Target;

    /// <summary>
    /// Slot nearest the view when the drag began; StartSnap compares against it so a short flick
    /// still moves one slot.
    /// </summary>
    private int m_DragStartNearest;

    /// <summary>
    /// Fraction of half the screen width from the centre inside which a character grows from
    /// m_SmallScale toward m_LargeScale.
    /// </summary>
    public float m_ScalePercentage = 0.4f;
    public int m_SmallScale = 200;
    public int m_LargeScale = 300;

    public int m_SpaceAddition = 20;

    /// <summary>
    /// True while no drag is in progress: the first OnDrag records the start slot and clears it,
    /// and DragEnd sets it again.
    /// </summary>
    private bool m_DragInit = true;
    /// <summary>
    /// Slot index that Update re-applies every frame while it is non-negative, keeping the scroll
    /// pinned there; -1 means no pin.
    /// </summary>
    private int m_ForceIndex = -1;

    /// <summary>
    /// Index i in both lists matches index i of the player manager's list: sprites are the
    /// positioned template copies, and characters are the holder objects inside them that carry the
    /// player.
    /// </summary>
    private List<GameObject> m_Characters = new List<GameObject>();
    private List<GameObject> m_CharacterSprites = new List<GameObject>();

    private bool m_bRotating;
    private float m_fRotationDelayed;

    /// <summary>
    /// Counts up to one second between greyscale refreshes in Update.
    /// </summary>
    private float m_fLockCheckTimer;

    // Use this for initialization
    private void Awake() {
        // Static access for other screens; OnDestroy clears it.
        ms_Instance = this;

        m_Canvas = GetComponentInParent<Canvas>();

        m_ScrollRect = gameObject.GetComponent<ScrollRect>();
        // Inertia lets a flick keep its velocity, which Update reads to decide when to snap.
        m_ScrollRect.inertia = true;

        cPlayerManager PlayerManager = cPlayerManager.GetInstance();
        List<GameObject> PlayerNodes = PlayerManager.GetCharacterSelectPlayers();

        RectTransform CharacterContainerRect = m_CharacterContainer.GetComponent<RectTransform>();

        m_fCharacterContainerStartWidth = CharacterContainerRect.rect.width;
        m_StepSize = m_CharacterTemplate.GetComponent<RectTransform>().rect.width + m_SpaceAddition;
        // The container widens by one step for each character after the first. With a step of 200
        // and five characters it grows by 800, so scrolling from one end to the other moves
        // exactly from the first slot to the last.
        CharacterContainerRect.sizeDelta = new Vector2(CharacterContainerRect.rect.width + (m_StepSize * (PlayerNodes.Count - 1)), CharacterContainerRect.rect.height);

        float PrevCharX = m_fCharacterContainerStartWidth / 2;
        float Y = m_CharacterTemplate.transform.localPosition.y;
        Vector3 Scale = m_CharacterTemplate.transform.localScale;

        for (int i = 0; i < PlayerNodes.Count; i++) {
            GameObject NewChar = Instantiate(m_CharacterTemplate);
            NewChar.transform.SetParent(m_CharacterContainer.transform, true);
            NewChar.transform.localPosition = new Vector3(PrevCharX, Y, 0);
            NewChar.transform.localScale = Scale;
            m_CharacterSprites.Add(NewChar);

            // A separate holder lets OnEnable set pose and scale for each slot without touching
            // the sprite, and the player object is parented under it.
            GameObject CharacterHolder = new GameObject("Character" + i);
            CharacterHolder.transform.SetParent(m_CharacterSprites[i].transform, true);
            CharacterHolder.transform.localPosition = Vector3.zero;
            CharacterHolder.transform.localScale = Vector3.one;
            CharacterHolder.transform.localEulerAngles = Vector3.zero;
            CharacterHolder.SetActive(true);
            m_Characters.Add(CharacterHolder);

            PrevCharX += m_StepSize;
        }

        // This is the span that normalized positions 0..1 cover, for example 800 for five
        // characters with a step of 200.
        m_TotalWidth = m_StepSize * (PlayerNodes.Count - 1);
    }

    private void OnDestroy() {
        ms_Instance = null;
    }

    /// <summary>
    /// Re-enabling restarts the spin delay and makes the greyscale check wait a full second.
    /// </summary>
    private void OnEnable() {
        m_bRotating = true;
        m_fRotationDelayed = 0;
        m_fLockCheckTimer = 0;

        cPlayerManager PlayerManager = cPlayerManager.GetInstance();

        List<GameObject> PlayerNodes = PlayerManager.GetCharacterSelectPlayers();
        // Each player is moved into its slot holder and reset to the holder's origin, and the
        // holder gets a fixed offset, small scale and tilt. Update later scales the holder and
        // rotates the player, which is the holder's first child.
        for (int i = 0; i < m_Characters.Count; ++i) {
            m_Characters[i].transform.localPosition = new Vector3(0, -100, -300);
            m_Characters[i].transform.localScale = Vector3.one * m_SmallScale;
            m_Characters[i].transform.localEulerAngles = new Vector3(10, 158, 355);
            PlayerNodes[i].transform.SetParent(m_Characters[i].transform);
            PlayerNodes[i].transform.localPosition = Vector3.zero;
            PlayerNodes[i].transform.localScale = Vector3.one;
            PlayerNodes[i].transform.localEulerAngles = Vector3.zero;
            PlayerNodes[i].SetActive(true);

            Transform PlayerRoot = PlayerNodes[i].transform.GetChild(0);
            PlayerRoot.localEulerAngles = new Vector3(270, 270, 0);
        }

        for(int i = 0; i < m_Characters.Count; ++i) {
            cPlayer Player = PlayerNodes[i].GetComponent<cPlayer>();
            Player.SetGreyscale(!Player.IsUnlocked());
        }

        // jump to any newly bought players
        int PlayerPurchased = cPlayerManager.GetLastPurchaseID();
        // If no player comes back for the last purchase, the carousel opens on the currently
        // selected player instead.
        GameObject SelectedPlayer = cPlayerManager.GetInstance().GetCharacterSelectPlayer(PlayerPurchased);
        if (SelectedPlayer == null) {
            SelectedPlayer = cPlayerManager.GetInstance().GetSelectedPlayer();
        }

        if (SelectedPlayer != null) {
            SetScrollIndex(SelectedPlayer.GetComponent<cPlayer>().GetIndex());
            // Pinning the index makes Update keep re-applying it until the user drags or presses
            // an arrow.
            m_ForceIndex = m_Target;
            RefreshElements(m_Target);
        }
        // Cleared so the next opening does not jump to the same purchase again.
        cPlayerManager.SetLastPurchaseID(-1);
    }

    // Update is called once per frame
    void Update() {
        int FoundCharacter = FindNearest();
        cPlayer FoundPlayer = GetPlayer(FoundCharacter);
        // Spinning needs three things: the scroll almost still (under 1 unit per second), rotation
        // not cancelled by a drag, and an unlocked nearest character.
        bool bRotate = (Mathf.Abs(m_ScrollRect.velocity.x) < 1) && m_bRotating && FoundPlayer.IsUnlocked();
        if (bRotate) {
            // The still time builds up to m_RotationDelay before spinning is allowed. Any movement
            // resets it to zero, so with a delay of 0.5 the scroll must rest for about half a
            // second.
            if (m_fRotationDelayed < m_RotationDelay) {
                m_fRotationDelayed += Time.deltaTime;
            }

            if(m_fRotationDelayed < m_RotationDelay) {
                bRotate = false;
            }
        } else {
            m_fRotationDelayed = 0f;
        }

        // Only one of three things happens each frame: easing toward a snap target, choosing a
        // snap once a released drag slows, or holding a pinned index.
        if (m_LerpH) {
            // Lerping by m_SnapSpeed times the frame time closes a fixed share of the remaining
            // gap each frame. At 4 and 60 frames per second that is about 6.7 percent, and easing
            // stops when the positions are approximately equal.
            m_ScrollRect.horizontalNormalizedPosition = Mathf.Lerp(m_ScrollRect.horizontalNormalizedPosition, m_TargetH, m_SnapSpeed * Time.deltaTime);
            if (Mathf.Approximately(m_ScrollRect.horizontalNormalizedPosition, m_TargetH)) {
                m_LerpH = false;
            }
        } else if (m_DragInit && !m_StartedSnap && Mathf.Abs(m_ScrollRect.velocity.x) < m_StartSnapSpeed) {
            // At or beyond either end no snap is chosen; the target just follows the nearest slot.
            if ((m_ScrollRect.horizontalNormalizedPosition > 0) && (m_ScrollRect.horizontalNormalizedPosition < 1)) {
                StartSnap();
            } else {
                m_Target = FoundCharacter;
            }
        } else if (m_ForceIndex >= 0) {
            SetScrollIndex(m_ForceIndex);
        }

        // OnCharacterUnlocked sets the timer to 1 so the refresh happens on the next frame.
        bool bLockCheck = m_fLockCheckTimer >= 1;
        if (bLockCheck) {
            m_fLockCheckTimer = 0;
        } else {
            m_fLockCheckTimer += Time.deltaTime;
        }

        for (int i = 0; i < m_Characters.Count; ++i) {
            float PosX = cCharacterSelectCamera.GetInstance().GetComponent<Camera>().WorldToScreenPoint(m_CharacterSprites[i].GetComponent<RectTransform>().transform.position).x;
            float Offset = Mathf.Abs(PosX - (Screen.width / 2f));

            // Offset is 0 at the screen centre and 1 at a screen edge. On a screen 1080 wide, a
            // slot at x 756 gives 216 / 540 = 0.4.
            Offset /= (Screen.width / 2f);

            if (Offset >= m_ScalePercentage) {
                m_Characters[i].transform.localScale = Vector3.one * m_SmallScale;
            } else {
                // With Offset 0.2 and m_ScalePercentage 0.4 this gives 0.5, and SmoothStep keeps
                // it at 0.5. With a multiplier of 1 the scale is 200 + 100 * 0.5 = 250.
                float ClampedOffset = 1 - (Offset / m_ScalePercentage);
                ClampedOffset = Mathf.SmoothStep(0, 1, ClampedOffset);
                // The player's own multiplier scales only the growth above m_SmallScale.
                float CharacterScaleMultiplier = m_Characters[i].transform.GetChild(0).GetComponent<cPlayer>().m_CharacterSelectScaleMultiplier;
                float NewScale = m_SmallScale + ((m_LargeScale - m_SmallScale) * ClampedOffset * CharacterScaleMultiplier);
                m_Characters[i].transform.localScale = Vector3.one * NewScale;
            }

            float RotationY = m_Characters[i].transform.GetChild(0).localEulerAngles.y;
            if (bRotate && i == FoundCharacter) {
                RotationY += m_RotationSpeed * Time.deltaTime;
            } else {
                // Characters that are not spinning ease back the short way to face forward.
                RotationY = Mathf.LerpAngle(RotationY, 0, Time.deltaTime * 5);
            }
            // X and Z are reset every frame, so only the Y spin carries over.
            m_Characters[i].transform.GetChild(0).localEulerAngles = new Vector3(0, RotationY, 0);

            if (bLockCheck) {
                cPlayer Player = m_Characters[i].transform.GetChild(0).gameObject.GetComponent<cPlayer>();
                Player.SetGreyscale(!Player.IsUnlocked());
            }

            // Only active ones we are near to stop the lazy consumernators
            m_Characters[i].SetActive(Offset < 1.3f);
        }

        // The labels follow the slot nearest the view, which can differ from m_Target while a snap
        // is still easing.
        RefreshElements(FoundCharacter);
    }

    /// <summary>
    /// Re-arms snapping; Update then waits for the velocity to fall below m_StartSnapSpeed.
    /// </summary>
    public void DragEnd() {
        m_DragInit = true;
        m_bRotating = true;
    }

    public void OnDrag() {
        // Only the first drag event of a gesture records the starting slot.
        if (m_DragInit == true) {
            m_DragStartNearest = FindNearest();
            m_DragInit = false;
        }

        // User dragging cancels easing, any pending snap, the pinned index and the spin.
        m_LerpH = false;
        m_StartedSnap = false;
        m_ForceIndex = -1;
        m_bRotating = false;
    }

    public void SelectCharacter() {
        // Acts on m_Target, the snap or arrow target, not on whichever slot is nearest on screen.
        cPlayer Character = GetPlayer(m_Target);
        if (Character != null) {
            Character.Select();
        }
    }

    public void UnlockedCharacter() {
        cPlayer Character = GetPlayer(m_Target);
        if (Character != null) {
            Character.Buy();
        }
    }

    public void SpecialPurchaseCharacter() {
        cPlayer Character = GetPlayer(m_Target);
        if (Character != null) {
            cSpecialPurchaseScreen SpecialPurchaseScreen = cUserInterface.GetInstance().GetScreen(cUserInterface.eScreens.SCREEN_SPECIAL_PURCHASE) as cSpecialPurchaseScreen;
            if (SpecialPurchaseScreen != null) {
                SpecialPurchaseScreen.Show(Character);
            }
        }
    }

    /// <summary>
    /// Moves one slot and eases there, stopping at either end. With five characters, going from 2
    /// to 3 sets m_TargetH to 0.75.
    /// </summary>
    public void Scroll(bool bLeft) {
        if (bLeft) {
            if (m_Target > 0) {
                m_Target--;
                m_TargetH = (float)m_Target / (m_Characters.Count - 1);
                m_LerpH = true;
                m_ForceIndex = -1;
            }
        } else {
            if (m_Target < (m_Characters.Count - 1)) {
                m_Target++;
                m_TargetH = (float)m_Target / (m_Characters.Count - 1);
                m_LerpH = true;
                m_ForceIndex = -1;
            }
        }

        // The spin delay restarts even when the target is already at an end.
        m_bRotating = true;
        m_fRotationDelayed = 0;
    }

    public int GetCurrentCharacter() { return m_Target; }

    public float GetPanelWidth() {
        float Width = (m_Panel.GetComponent<RectTransform>().rect.width - 6) * m_Canvas.scaleFactor;
        return Width;
    }

    public void OnCharacterUnlocked() {
        // Lets the next Update refresh greyscale at once instead of waiting up to a second.
        m_fLockCheckTimer = 1;
    }

    private void StartSnap() {
        m_Target = FindNearest();

        // If the drag ended on the slot it started from, the flick direction pushes one slot:
        // negative velocity moves to the next slot and velocity above 1 moves to the previous one,
        // clamped to the list.
        if (m_Target == m_DragStartNearest) {
            if (m_ScrollRect.velocity.x < 0) {
                m_Target = m_DragStartNearest + 1;
            } else if (m_ScrollRect.velocity.x > 1) {
                m_Target = m_DragStartNearest - 1;
            }

            m_Target = Mathf.Clamp(m_Target, 0, m_CharacterSprites.Count - 1);
        } else {
            // Otherwise the target moves one step further when the position is already more than a
            // quarter slot past it in the direction of motion. With five characters a quarter slot
            // is 0.0625, so target 2 (0.5) at position 0.58 moving left becomes 3. Because Update
            // only snaps strictly inside 0..1, this cannot step past either end.
            float TargetH = (float)m_Target / (m_Characters.Count - 1);
            float Offset = 1f / (m_Characters.Count - 1);
            Offset *= 0.25f;

            if (m_ScrollRect.velocity.x < 0) {
                if (TargetH < (m_ScrollRect.horizontalNormalizedPosition - Offset)) {
                    ++m_Target;
                }
            } else if (m_ScrollRect.velocity.x > 1) {
                if (TargetH > (m_ScrollRect.horizontalNormalizedPosition + Offset)) {
                    --m_Target;
                }
            }
        }

        if ((m_ScrollRect.horizontal && m_SnapInH) && (m_ScrollRect.horizontalNormalizedPosition > 0) && (m_ScrollRect.horizontalNormalizedPosition < 1)) {
            m_TargetH = (float)m_Target / (m_Characters.Count - 1);
            m_LerpH = true;
        }

        m_StartedSnap = true;
    }

    /// <summary>
    /// Each slot's fraction is measured relative to the first slot, so the first maps to 0 and the
    /// last to 1, matching the normalized position. On a tie the lower index wins, and an empty
    /// list returns 0.
    /// </summary>
    private int FindNearest() {
        float CurrentPosition = m_ScrollRect.horizontalNormalizedPosition;
        float StartPercentage = GetCharacterPositionPercentage(0);

        float CurrentNearest = float.PositiveInfinity;
        int CharacterIndex = 0;

        for (int i = 0; i < m_CharacterSprites.Count; ++i) {
            float Percentage = GetCharacterPositionPercentage(i);
            float Distance = Mathf.Abs((Percentage - StartPercentage) - CurrentPosition);
            if (Distance < CurrentNearest) {
                CurrentNearest = Distance;
                CharacterIndex = i;
            }
        }
        return CharacterIndex;
    }

    private float GetCharacterPositionPercentage(int Index) {
        return m_CharacterSprites[Index].GetComponent<RectTransform>().transform.localPosition.x / m_TotalWidth;
    }

    private void RefreshElements(int Index) {
        // For index 2 of five characters the counter reads 3\5.
        m_CharacterCount.text = (Index + 1) + "\\" + m_Characters.Count;
        m_CharacterName.text = m_Characters[Index].transform.GetChild(0).GetComponent<cPlayer>().m_PlayerName;
        m_CharacterOwned.text = cPlayerManager.GetInstance().GetCharactersOwned(false).ToString();

        // The arrow buttons are hidden at the first and last slot.
        if (Index == 0) {
            m_LeftButton.SetActive(false);
            m_RightButton.SetActive(true);
        } else if (Index == (m_Characters.Count - 1)) {
            m_LeftButton.SetActive(true);
            m_RightButton.SetActive(false);
        } else {
            m_LeftButton.SetActive(true);
            m_RightButton.SetActive(true);
        }

        // Unlocked characters show Select. Buyable ones show a disabled BUSY purchase button while
        // a purchase is in progress, the special purchase button for special characters, or the
        // priced purchase button otherwise. Characters that cannot be bought show m_DevCharacter.
        cPlayer Character = GetPlayer(Index);
        if (Character != null) {
            if (Character.IsUnlocked()) {
                m_SelectButton.SetActive(true);
                m_SelectButton.GetComponent<Button>().enabled = true;
                m_PurchaseButton.SetActive(false);
                m_SpecialPurchaseButton.SetActive(false);
                m_DevCharacter.SetActive(false);
            } else {
                m_SelectButton.SetActive(false);
                if (Character.CanBuy()) {
                    m_DevCharacter.SetActive(false);
                    if (cPlayer.IsPurchasing()) {
                        // players will go geye inappropriately if we can click buy more than once
                        m_PurchaseButton.SetActive(true);
                        m_SpecialPurchaseButton.SetActive(false);
                        m_PurchaseButton.GetComponent<Button>().enabled = false;
                        m_CharacterPrice.text = "BUSY";
                    } else if (Character.m_SpecialCharacter == true) {
                        m_SpecialPurchaseButton.SetActive(true);
                        m_PurchaseButton.SetActive(false);
                    } else {
                        m_SpecialPurchaseButton.SetActive(false);
                        m_PurchaseButton.SetActive(true);
                        m_PurchaseButton.GetComponent<Button>().enabled = true;
                        m_CharacterPrice.text = Character.GetPrice();
                    }
                } else {
                    m_DevCharacter.SetActive(true);
                    m_PurchaseButton.SetActive(false);
                    m_SpecialPurchaseButton.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Jumps without easing and ignores indices outside the list. Setting m_DragInit and
    /// m_StartedSnap stops Update from starting a snap right after the jump; with five characters,
    /// index 1 sets the position to 0.25.
    /// </summary>
    private void SetScrollIndex(int Index) {
        if (Index >= 0 && Index < m_Characters.Count) {
            m_Target = Index;

            if (Index == 0) {
                m_ScrollRect.horizontalNormalizedPosition = 0;
            } else if (Index == (m_Characters.Count - 1)) {
                m_ScrollRect.horizontalNormalizedPosition = 1;
            } else {
                m_ScrollRect.horizontalNormalizedPosition = (float)m_Target / (m_Characters.Count - 1);
            }

            m_LerpH = false;
            m_DragInit = true;
            m_StartedSnap = true;
        }
    }

    /// <summary>
    /// Indexes the player manager's list directly and returns null only when that entry is null.
    /// </summary>
    private cPlayer GetPlayer(int ScrollIndex) {
        cPlayerManager PlayerManager = cPlayerManager.GetInstance();
        List<GameObject> Players = PlayerManager.GetCharacterSelectPlayers();
        GameObject Player = Players[ScrollIndex];
        if (Player != null) {
            return Player.GetComponent<cPlayer>();
        }

        return null;
    }
}
