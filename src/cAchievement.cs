/*
 * Tracks one achievement as a name, a progress counter picked by type, and a target amount.
 * AddToDictionary reads the live counter for its type from save, social or run state and turns it
 * into a percentage of the target. It adds that percentage to the caller's dictionary only when it
 * beats the value stored in PlayerPrefs under "Achievement" plus the name, and then overwrites
 * that stored value. Type names map to enum values through the names array, whose order must
 * follow the enum.
 */
using System.Collections.Generic;
using UnityEngine;

public class cAchievement
{
	private string m_Name;

	private eTypes m_Type;

	private int m_Amount;

	public cAchievement(string Name, string TypeName, int Amount)
	{
		m_Name = Name;
		// Unknown or null type names become TYPE_INVALID, which IsValid rejects.
		m_Type = GetTypeFromName(TypeName);
		m_Amount = Amount;
	}

	public bool IsValid()
	{
		return IsValidType(m_Type);
	}

	public bool IsType(eTypes Type)
	{
		return m_Type == Type;
	}

	public void AddToDictionary(Dictionary<string, double> dict)
	{
		int amountFromType = GetAmountFromType(m_Type);
		// Progress is capped at 100. For example, 200 coins against an amount of 500 gives 0.4 ×
		// 100 = 40.
		double percent = Mathf.Clamp((float)amountFromType / m_Amount, 0f, 1f) * 100.0;
		// GetFloat returns 0 for a key that was never stored, so 0 percent is never reported and
		// only rises get through. Add throws if the dictionary already holds this name.
		if ((float)percent > PlayerPrefs.GetFloat("Achievement" + m_Name))
		{
			dict.Add(m_Name, percent);
			PlayerPrefs.SetFloat("Achievement" + m_Name, (float)percent);
		}
	}

	public static bool IsValidType(eTypes Type)
	{
		if (Type != eTypes.TYPE_INVALID && Type != eTypes.TYPE_COUNT)
		{
			return true;
		}
		return false;
	}

	public static int GetAmountFromType(eTypes Type)
	{
		if (IsValidType(Type))
		{
			switch (Type)
			{
			case eTypes.TYPE_SCORE:
				return ElneRex.FFSocial.cSocialPlayerManager.GetInstance().GetMe().GetHighscore("Main");
			case eTypes.TYPE_COINS_COLLECTED:
				return cSaveDataComponent_Player.GetInstance().GetSaveData().GetCoinsCollected();
			case eTypes.TYPE_COINS_RUN:
				return cGame.GetInstance().GetCoinsCollected();
			case eTypes.TYPE_POTOGOLD_COLLECTED:
				return cSaveDataComponent_Player.GetInstance().GetSaveData().GetPotogoldCollected();
			case eTypes.TYPE_CHARACTER:
				return cPlayerManager.GetInstance().GetCharactersOwned(true);
			case eTypes.TYPE_SHARE:
				return cSaveDataComponent_Player.GetInstance().GetSaveData().GetShares();
			case eTypes.TYPE_BRIDGE_HAZARD:
				return cSaveDataComponent_Player.GetInstance().GetSaveData().GetBridgeHazardsPassed();
			case eTypes.TYPE_FIREBALL_DEATH:
				return cSaveDataComponent_Player.GetInstance().GetSaveData().GetFireballDeaths();
			case eTypes.TYPE_WATER_DEATH:
				return cSaveDataComponent_Player.GetInstance().GetSaveData().GetWaterDeaths();
			case eTypes.TYPE_BLADE_DEATH:
				return cSaveDataComponent_Player.GetInstance().GetSaveData().GetBladeDeaths();
			case eTypes.TYPE_TRAIN_DEATH:
				return cSaveDataComponent_Player.GetInstance().GetSaveData().GetTrainDeaths();
			}
		}
		// Invalid types report no progress.
		return 0;
	}

	public static string GetNameFromType(eTypes Type)
	{
		if (IsValidType(Type))
		{
			string[] names = new string[(int)eTypes.TYPE_COUNT]
			{
				"Score",
				"CoinsCollected",
				"CoinsRun",
				"PotogoldCollected",
				"Character",
				"Share",
				"BridgeHazard",
				"FireballDeath",
				"WaterDeath",
				"BladeDeath",
				"TrainDeath"
			};
			// The index is the enum value, so TYPE_SCORE = 0 reads "Score". A new type needs its
			// name at the matching position.
			return names[(int)Type];
		}
		return null;
	}

	public static eTypes GetTypeFromName(string Name)
	{
		// Linear, case-sensitive scan. A null name matches nothing and yields TYPE_INVALID.
		for (int i = 0; i < (int)eTypes.TYPE_COUNT; i++)
		{
			string nameFromType = GetNameFromType((eTypes)i);
			if (nameFromType == Name)
			{
				return (eTypes)i;
			}
		}
		return eTypes.TYPE_INVALID;
	}

	public enum eTypes
	{
		TYPE_INVALID = -1,
		TYPE_SCORE = 0,
		TYPE_COINS_COLLECTED = 1,
		TYPE_COINS_RUN = 2,
		TYPE_POTOGOLD_COLLECTED = 3,
		TYPE_CHARACTER = 4,
		TYPE_SHARE = 5,
		TYPE_BRIDGE_HAZARD = 6,
		TYPE_FIREBALL_DEATH = 7,
		TYPE_WATER_DEATH = 8,
		TYPE_BLADE_DEATH = 9,
		TYPE_TRAIN_DEATH = 10,
		TYPE_COUNT = 11
	}
}
