/*
 * Shows at most one player-supplied screen effect object at a time, reparented under this object.
 * Activate swaps the tracked effect for the given player's one and enables it at the end of the
 * frame through a coroutine. Passing a null player, or calling Deactivate, hides the tracked
 * effect and forgets it.
 */
using UnityEngine;
using System.Collections;

public class cScreenEffects : MonoBehaviour 
{
	private GameObject m_ScreenEffect = null;

    //////// SINGLETON

    private static cScreenEffects ms_Instance = null;

    public static cScreenEffects GetInstance()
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

	public void Activate(cPlayer Player)
	{
		if(Player != null)
		{
			GameObject Effect = Player.GetScreenEffect();
			bool bEnable = true;

			// If the player's effect is already the tracked one, nothing restarts; a different
			// tracked effect is hidden and dropped before the new one is taken.
			if(m_ScreenEffect != null)
			{
				if(m_ScreenEffect != Effect)
				{
					m_ScreenEffect.SetActive(false);
					m_ScreenEffect = null;
				}
				else
				{
					bEnable = false;
				}
			}
			
			if(Player != null && bEnable)
			{
				m_ScreenEffect = Effect;
				StartCoroutine(StartEffect());
			}
		}
		else
		{
			Deactivate();
		}
	}

	public void Deactivate()
	{
		if(m_ScreenEffect != null)
		{	
			m_ScreenEffect.SetActive(false);
			m_ScreenEffect = null;
		}
	}

	IEnumerator StartEffect()
	{
		// On low quality the effect is still stored in m_ScreenEffect but is never reparented or
		// shown.
		if(m_ScreenEffect != null && !cGame.m_bLowQuality)
		{
			// Reparenting and enabling wait until the end of the current frame.
			yield return new WaitForEndOfFrame();

			m_ScreenEffect.transform.SetParent(gameObject.transform, false);

			m_ScreenEffect.SetActive(true);	
		}
	}
}
