/*
 * Shows up to three characters side by side, each with a button beneath it. Pressing a button
 * stores that character's ID as the loaned character, saves the game and resets it. Show must run
 * first, because ButtonAction indexes into the list that Show stored.
 */
using UnityEngine;
using System.Collections.Generic;
using ElneRex.SaveData;

public class cLoanCharacters : MonoBehaviour
{
    public List<GameObject> m_CharacterNodes;
    public List<GameObject> m_Buttons;
    private List<GameObject> m_Characters;

    private static cLoanCharacters ms_Instance = null;

    public static cLoanCharacters GetInstance()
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

    public void Show(List<GameObject> Characters)
    {
        gameObject.SetActive(true);

        m_Characters = Characters;

        // Slots are centred on zero and spaced 160 apart. One character sits at 0, two at -80 and
        // 80, and three at -160, 0 and 160.
        float fCharacterX = -80.0f * (Characters.Count-1);

        // There are exactly three slots, so m_CharacterNodes and m_Buttons need at least three
        // entries, and any characters past the third are ignored.
        for(int i = 0; i < 3; i++)
        {
            if (i <= Characters.Count-1)
            {
                m_CharacterNodes[i].SetActive(true);
                m_CharacterNodes[i].transform.localPosition = new Vector3(fCharacterX, m_CharacterNodes[i].transform.localPosition.y, m_CharacterNodes[i].transform.localPosition.z);
                m_CharacterNodes[i].GetComponent<cSimpleCharacterDisplay>().Show(Characters[i], false);

                m_Buttons[i].SetActive(true);
                m_Buttons[i].transform.localPosition = new Vector3(fCharacterX, m_Buttons[i].transform.localPosition.y, m_Buttons[i].transform.localPosition.z);
            }
            else
            {
                m_CharacterNodes[i].SetActive(false);
                m_Buttons[i].SetActive(false);
            }

            fCharacterX += 160;
        }
    }

    public void ButtonAction(int Index)
    {
        // Index must be a valid position in the list passed to Show.
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetLoanedCharacter(m_Characters[Index].GetComponent<cPlayer>().GetID());
        cSaveDataManager.GetInstance().SaveGame();

        cGame.GetInstance().Reset();
    }
}
