/*
 * Plays this object's music and fades it in or out at one volume unit per second, so a full fade
 * takes about a second. Update writes the target volume every frame, or 0 while the saved sound
 * setting is off. Screenshot builds start silent and ignore FadeIn.
 */
using UnityEngine;

public class cMusic : MonoBehaviour
{
	private AudioSource m_MusicAudioSource;

	private bool m_bFadeIn;

	private bool m_bFadeOut;

	private float m_fVolume = 1f;

	private static cMusic ms_Instance = null;

	public static cMusic GetInstance()
	{
		return ms_Instance;
	}

	private void Awake()
	{
		ms_Instance = this;
	}

	private void OnDestroy()
	{
		ms_Instance = null;
	}

	private void Start()
	{
		m_MusicAudioSource = GetComponent<AudioSource>();
		m_MusicAudioSource.Play();
		if (!cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled())
		{
			m_MusicAudioSource.volume = 0f;
		}
		if (cGame.GetInstance().m_ScreenshotBuild)
		{
			m_fVolume = 0f;
			m_MusicAudioSource.volume = 0f;
		}
	}

	private void Update()
	{
		if (m_bFadeIn)
		{
			// Each step starts from the source's actual volume, so a muted or interrupted fade
			// continues from that level.
			m_fVolume = Mathf.Min(m_MusicAudioSource.volume + Time.deltaTime, 1f);
			if (m_fVolume >= 1f)
			{
				m_bFadeIn = false;
			}
		}
		else if (m_bFadeOut)
		{
			m_fVolume = Mathf.Max(0f, m_MusicAudioSource.volume - Time.deltaTime);
			if (m_fVolume <= 0f)
			{
				// Stopping at 0 is why FadeIn restarts the source from volume 0.
				m_MusicAudioSource.Stop();
				m_bFadeOut = false;
			}
		}
		if (cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled())
		{
			m_MusicAudioSource.volume = m_fVolume;
		}
		else
		{
			m_MusicAudioSource.volume = 0f;
		}
	}

	public void FadeIn()
	{
		if (!cGame.GetInstance().m_ScreenshotBuild)
		{
			if (!m_MusicAudioSource.isPlaying)
			{
				m_MusicAudioSource.Play();
				m_MusicAudioSource.volume = 0f;
			}
			m_bFadeIn = true;
			m_bFadeOut = false;
		}
	}

	public void FadeOut()
	{
		m_bFadeIn = false;
		if (m_MusicAudioSource.isPlaying)
		{
			m_bFadeOut = true;
		}
	}
}
