using UnityEngine;
using ElneRex.SaveData;

/// <summary>
/// The first run teaches the sideways hop: the in-game screen shows a hand until the player lands
/// off the centre lane, which marks the tutorial as played so the tutorial sets are no longer
/// chosen.
/// </summary>
public class cTutorial : MonoBehaviour
{
	public bool m_AlwaysOn;

	private cInGameScreen m_GameScreen;

	//////// SINGLETON

	private static cTutorial ms_Instance = null;

	public static cTutorial GetInstance()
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

	public void OnGameEnter(cInGameScreen Screen)
	{
		m_GameScreen = Screen;

		if (cSaveDataComponent_Player.GetInstance().GetSaveData().HasPlayedTutorial())
		{
			HideHand();
		}
	}

	public void OnPlayerMove(float x)
	{
		if (x != 0.0f && !cSaveDataComponent_Player.GetInstance().GetSaveData().HasPlayedTutorial())
		{
			cSaveDataComponent_Player.GetInstance().GetSaveData().PlayedTutorial();
			cSaveDataManager.GetInstance().SaveGame();
			HideHand();
		}
	}

	private void HideHand()
	{
		if (m_GameScreen != null)
		{
			m_GameScreen.GetComponent<Animator>().SetTrigger("TutorialHandHide");
		}
	}
}
