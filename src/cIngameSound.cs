/*
 * Registers this AudioSource with the audio manager, and on enable sets its volume to 1 only if
 * saved and current settings both allow sound.
 */
using UnityEngine;

public class cIngameSound : MonoBehaviour
{

    public AudioSource m_AudioSource;

    private void Awake()
	{
		// The audio manager must have woken first.
		cAudioManager.GetInstance().RegisterInGameSound(this);
	}

	private void OnEnable()
	{
		if (m_AudioSource)
		{
			if (cSaveDataComponent_Player.GetInstance() && cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled() && cAudioManager.GetInstance().IsSoundEnabled())
			{
				m_AudioSource.volume = 1f;
			}
			else
			{
				m_AudioSource.volume = 0f;
			}
		}
	}

	public void SetSoundVolume(float volume)
	{
		if (m_AudioSource)
		{
			m_AudioSource.volume = volume;
		}
	}
}
