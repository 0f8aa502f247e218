/*
 * Tracks a loaned character stored in the save data as a player index, where 0 means no loan. It
 * reports the plays left and ends the loan on death once the allowed plays are used up. It also
 * offers a few random unpurchased characters as loan candidates.
 */
using UnityEngine;
using System.Collections.Generic;
using ElneRex;
public class cPlayerLoans : MonoBehaviour
{
    public int m_LoanedCharacterPlays;

    private static cPlayerLoans ms_Instance = null;
    public static cPlayerLoans GetInstance()
    {
        return ms_Instance;
    }

    private void Awake()
    {
        ms_Instance = this;
    }

	void OnDestroy()
	{
		//Clear the ms_Instance
		ms_Instance = null;
	}

	/// <summary>
	/// Returns the in-game or character-select version of the loaned character, or null when there
	/// is no loan or no prefab.
	/// </summary>
	public cPlayer GetLoanPlayer(bool bInGame)
    {
        int PlayerIndex = cSaveDataComponent_Player.GetInstance().GetSaveData().GetLoanedCharacter();
        if (PlayerIndex > 0)
        {
            GameObject PlayerPrefab = bInGame ? cPlayerManager.GetInstance().GetPlayer(PlayerIndex) : cPlayerManager.GetInstance().GetCharacterSelectPlayer(PlayerIndex);
            if (PlayerPrefab != null)
            {
                return PlayerPrefab.GetComponent<cPlayer>();
            }
        }

        return null;
    }

    public int GetRemainingPlays()
    {
        int PlayerIndex = cSaveDataComponent_Player.GetInstance().GetSaveData().GetLoanedCharacter();
        if (PlayerIndex > 0)
        {
            // Plays left is the allowed count minus plays already used; with 5 allowed and 3 used,
            // this gives 2.
            return m_LoanedCharacterPlays - cSaveDataComponent_Player.GetInstance().GetSaveData().GetLoanedCharacterPlays();
        }

        return 0;
    }


    public void OnPlayerDeath()
    {
        int PlayerIndex = cSaveDataComponent_Player.GetInstance().GetSaveData().GetLoanedCharacter();
        // Overdue once used plays reach the allowed count; the loan is cleared by resetting the
        // saved index to 0.
        bool Overdue = cSaveDataComponent_Player.GetInstance().GetSaveData().GetLoanedCharacterPlays() >= m_LoanedCharacterPlays;
        if (PlayerIndex > 0 && Overdue)
        {
            //Remove the loan
            cSaveDataComponent_Player.GetInstance().GetSaveData().SetLoanedCharacter(0);
        }
    }

    public List<GameObject> GetRandomLoanCharacters()
    {
        //Work out the loaned character
        List<GameObject> RandomChars = new List<GameObject>();

        //Generate a bunch of random chars
        for (int CharIndex = 0; CharIndex < 3; ++CharIndex)
        {
            //Get a random character
            GameObject RandomChar = cPlayerManager.GetInstance().GetRandomUnpurchasedCharacter(false, RandomChars);
            if (RandomChar != null)
            {
                RandomChars.Add(RandomChar);
            }
        }

        return RandomChars;
    }
}
