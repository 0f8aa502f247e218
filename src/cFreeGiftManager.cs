using UnityEngine;
using ElneRex.SaveData;

/// <summary>
/// The free gift: a gift of coins is ready a fixed time after the last one was collected (or after
/// the first run). Gifts pay the amounts in turn, and the last amount repeats.
/// </summary>
public class cFreeGiftManager : MonoBehaviour
{
	[Tooltip("The coins of each free gift in turn; the last one repeats.")]
	public int[]	m_FreeGiftAmounts = { 10, 20, 30, 40, 50, 75, 100 };
	[Tooltip("The time between free gifts in seconds. 21600 is 6 hours")]
	public int		m_TimeBetweenFreeGifts = 21600;

	//-----------------------------------------------------------------------------
	// Singleton
	//-----------------------------------------------------------------------------
	private static cFreeGiftManager ms_Instance = null;
	public static cFreeGiftManager GetInstance()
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

	//-----------------------------------------------------------------------------
	// Public interface
	//-----------------------------------------------------------------------------
	/// <summary>
	/// Whole seconds until the next gift is ready, rounded up; 0 or less once it is.
	/// </summary>
	public int GetTimeToNextFreeGift()
	{
		double TimeSinceGift = cUtils.GetTotalSeconds() - cSaveDataComponent_Player.GetInstance().GetSaveData().GetTimeOfGiftCollection();
		return (int)System.Math.Ceiling(m_TimeBetweenFreeGifts - TimeSinceGift);
	}

	public int GetFreeGiftAmount()
	{
		return m_FreeGiftAmounts[cSaveDataComponent_Player.GetInstance().GetSaveData().GetNextFreeGift()];
	}

	/// <summary>
	/// Pays the next gift into the coins, restarts the gift clock and saves.
	/// </summary>
	public void CollectGift()
	{
		cSaveDataComponent_Player.cSaveDataPlayer SaveData = cSaveDataComponent_Player.GetInstance().GetSaveData();
		int Amount = GetFreeGiftAmount();
		SaveData.AddCoins(Amount, false);
		// FreeGiftCollected reports the value, then clears it, stamps the clock and moves on to
		// the next gift.
		SaveData.SetUncollectedGiftValue(Amount);
		SaveData.FreeGiftCollected(m_FreeGiftAmounts.Length);
		cSaveDataManager.GetInstance().SaveGame();
	}
}
