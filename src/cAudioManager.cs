/*
 * Plays short clips on a pool of 14 child AudioSources handed out round-robin. It also moves one
 * looping ambient track through fade-out, async reload and fade-in, and mutes or pauses registered
 * in-game sounds. Common clips are loaded by path in Awake and keyed by enum. TryPlaySound plays
 * them now or queues them with a delay, and Update counts down that queue, fades channels and
 * steps the ambient state. m_SoundsPlayedOnChannel records which enum each channel holds so
 * StopSound and ResetGame can find it.
 */
using System.Collections.Generic;
using UnityEngine;

public class cAudioManager : MonoBehaviour
{
    public enum eAmbientSwitch
    {
        FADE_OUT = 0,
        RELOAD = 1,
        FADE_IN = 2,
        DONE = 3
    }

    public enum eSound
    {
        PLAYER_DEATH = 0,
        PLAYER_IMPACT = 1,
        PLAYER_SPLASH = 2,
        PLAYER_JUMP = 3,
        COIN_COLLECT = 4,
        WATER_IMPACT = 5,
        FLOOR_CRACK = 6,
        FLOOR_BREAK = 7,
        LAVA_IMPACT = 8,
        STONE_IMPACT = 9,
        COIN_SHOWER = 10,
        STUPID_STING = 11,
        SLOT_MACHINE_PULL = 12,
        SLOT_MACHINE_STOP = 13,
        END_OF_COMMON_SOUNDS = 14,
        NOT_SET = 15
    }

    [System.Serializable]
    public struct cSoundData
    {
        public eSound m_Type;

        public bool m_bLoop;

        public AudioClip m_AudioClip;

        public float delay;
    }

    public eAmbientSwitch m_AmbientSwitchState;

    /// <summary>
    /// Shared scratch struct, overwritten by TryPlaySound, Update and LoadCommonSounds. It carries
    /// no meaning between calls.
    /// </summary>
    private cSoundData m_TemporarySoundData;

    /// <summary>
    /// The value -1 makes the first ChangeAmbient(0) count as a change.
    /// </summary>
    private int m_CurrentAmbient;

    public AudioSource[] m_Channels;

    public bool[] m_ChannelAudioPaused;

    public eSound[] m_SoundsPlayedOnChannel;

    /// <summary>
    /// Channel that PlaySound tries first. It wraps to 0 after the last channel.
    /// </summary>
    public int m_NextFreeChannel;

    public ResourceRequest m_AmbientRequest;

    public AudioSource m_Ambient;

    private float m_LastFrameIncrease;

    private float m_LastFrameTime;

    public List<int> m_SoundsToFadeOut;

    private Dictionary<eSound, cSoundData> m_SoundsLoaded;

    private List<cSoundData> m_DelayedSounds;

    public List<cIngameSound> m_IngameSounds;

    private bool m_bSoundEnabled;

    private Coroutine musicFadeRoutine;

    private Dictionary<eSound, string> m_SoundsPath;

    private string[] m_AmbientsPath;

    public cAudioManager()
    {
        m_AmbientSwitchState = eAmbientSwitch.DONE;
        m_CurrentAmbient = -1;
        // The array size of 14 fixes how many channels Awake creates.
        m_Channels = new AudioSource[14];
        m_ChannelAudioPaused = new bool[14];
        m_SoundsPlayedOnChannel = new eSound[14];
        m_SoundsToFadeOut = new List<int>();
        m_SoundsLoaded = new Dictionary<eSound, cSoundData>();
        m_DelayedSounds = new List<cSoundData>();
        m_IngameSounds = new List<cIngameSound>();
        m_bSoundEnabled = true;
        Dictionary<eSound, string> soundPaths = new Dictionary<eSound, string>();
        soundPaths.Add(eSound.PLAYER_DEATH, "Audio/Sounds/Character/Indy_Death");
        soundPaths.Add(eSound.PLAYER_IMPACT, "Audio/Sounds/Character/Indy_Impact");
        soundPaths.Add(eSound.PLAYER_SPLASH, "Audio/Sounds/Character/Indy_Splash");
        soundPaths.Add(eSound.PLAYER_JUMP, "Audio/Sounds/Character/Indy_Jump");
        soundPaths.Add(eSound.COIN_COLLECT, "Audio/Sounds/Coin_Collect");
        soundPaths.Add(eSound.WATER_IMPACT, "Audio/Sounds/Water_Impact");
        soundPaths.Add(eSound.FLOOR_CRACK, "Audio/Sounds/Floor_Crack");
        soundPaths.Add(eSound.FLOOR_BREAK, "Audio/Sounds/Floor_Break");
        soundPaths.Add(eSound.LAVA_IMPACT, "Audio/Sounds/Lava_Impact");
        soundPaths.Add(eSound.STONE_IMPACT, "Audio/Sounds/Stone_Impact");
        soundPaths.Add(eSound.COIN_SHOWER, "Audio/Sounds/Coin_Shower");
        soundPaths.Add(eSound.STUPID_STING, "Audio/Sounds/POL-pyramid-sands-stinger");
        soundPaths.Add(eSound.SLOT_MACHINE_PULL, "Audio/Sounds/SlotMachine_Pull");
        soundPaths.Add(eSound.SLOT_MACHINE_STOP, "Audio/Sounds/SlotMachine_Stop03");
        m_SoundsPath = soundPaths;
        // ChangeAmbient indexes this array, so the only valid ambient number is 0.
        m_AmbientsPath = new string[1]
        {
            "Audio/Ambient/Temple_Ambient_Loop"
        };
    }

    private static cAudioManager ms_Instance = null;

    public static cAudioManager GetInstance()
	{
		return ms_Instance;
	}

	private void Awake()
	{
		ms_Instance = this;
		for (int i = 0; i < m_Channels.Length; i++)
		{
			GameObject channelObject = new GameObject();
			channelObject.transform.parent = base.gameObject.transform;
			channelObject.name = "Channel_" + i;
			m_Channels[i] = channelObject.AddComponent<AudioSource>();
			m_Channels[i].playOnAwake = false;
			m_SoundsPlayedOnChannel[i] = eSound.NOT_SET;
			m_ChannelAudioPaused[i] = false;
		}
		GameObject ambientObject = new GameObject();
		ambientObject.transform.parent = base.gameObject.transform;
		ambientObject.name = "Ambient";
		m_Ambient = ambientObject.AddComponent<AudioSource>();
		m_Ambient.loop = true;
		LoadCommonSounds();
	}

	private void OnDestroy()
	{
		ms_Instance = null;
	}

	private void Start()
	{
		m_bSoundEnabled = cSaveDataComponent_Player.GetInstance().GetSaveData().GetSoundEnabled();
		// No clip is loaded yet, so the first Update goes straight from FADE_OUT to RELOAD.
		ChangeAmbient(0);
	}

	private void Update()
	{
		if (m_AmbientSwitchState != eAmbientSwitch.DONE)
		{
			switch (m_AmbientSwitchState)
			{
			case eAmbientSwitch.FADE_OUT:
				if (m_Ambient.clip != null)
				{
					// At 6 units per second, a full-volume track reaches 0 in about a sixth of a
					// second.
					m_Ambient.volume = Mathf.Max(0f, m_Ambient.volume - Time.deltaTime * 6f);
					if (m_Ambient.volume == 0f)
					{
						if (m_bSoundEnabled)
						{
							m_Ambient.Stop();
						}
						// Clearing the clip is what lets the next frame move on to RELOAD.
						Resources.UnloadAsset(m_Ambient.clip);
						m_Ambient.clip = null;
					}
				}
				else
				{
					m_AmbientSwitchState = eAmbientSwitch.RELOAD;
				}
				break;
			case eAmbientSwitch.RELOAD:
				// This can wait several frames until the async load started by ChangeAmbient
				// finishes.
				if (m_AmbientRequest != null && m_AmbientRequest.isDone)
				{
					m_Ambient.clip = (AudioClip)m_AmbientRequest.asset;
					if (m_bSoundEnabled)
					{
						m_Ambient.Play();
					}
					m_AmbientRequest = null;
					m_AmbientSwitchState = eAmbientSwitch.FADE_IN;
				}
				break;
			case eAmbientSwitch.FADE_IN:
				m_Ambient.volume = Mathf.Min(1f, m_Ambient.volume + Time.deltaTime * 6f);
				if (m_Ambient.volume == 1f)
				{
					m_AmbientSwitchState = eAmbientSwitch.DONE;
				}
				break;
			}
		}
		if (m_DelayedSounds.Count > 0)
		{
			for (int i = 0; i < m_DelayedSounds.Count; i++)
			{
				// The list indexer returns a copy of the struct, so the decremented copy must be
				// written back in the else branch.
				m_TemporarySoundData = m_DelayedSounds[i];
				m_TemporarySoundData.delay -= Time.deltaTime;
				// This test reads the stored value, which lacks this frame's decrement. A delay of
				// 0 is stored as minus one frame's time and plays on the next Update.
				if (m_DelayedSounds[i].delay < 0f)
				{
					PlaySound(m_DelayedSounds[i].m_AudioClip, m_DelayedSounds[i].m_Type, m_DelayedSounds[i].m_bLoop);
					m_DelayedSounds.RemoveAt(i);
					// Stepping back keeps the element that shifted into slot i from being skipped.
					i--;
				}
				else
				{
					m_DelayedSounds[i] = m_TemporarySoundData;
				}
			}
		}
		if (m_SoundsToFadeOut.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < m_SoundsToFadeOut.Count; i++)
		{
			// At 3 units per second, a channel at volume 1 falls silent in about a third of a
			// second and is then marked free.
			m_Channels[m_SoundsToFadeOut[i]].volume = Mathf.Max(m_Channels[m_SoundsToFadeOut[i]].volume - Time.deltaTime * 3f, 0f);
			if (m_Channels[m_SoundsToFadeOut[i]].volume == 0f)
			{
				m_Channels[m_SoundsToFadeOut[i]].Stop();
				m_Channels[m_SoundsToFadeOut[i]].loop = false;
				m_SoundsPlayedOnChannel[m_SoundsToFadeOut[i]] = eSound.NOT_SET;
				m_SoundsToFadeOut.RemoveAt(i);
				i--;
			}
		}
	}

	public void ResetGame()
	{
		for (int i = 0; i < m_Channels.Length; i++)
		{
			m_ChannelAudioPaused[i] = false;
			if (m_SoundsPlayedOnChannel[i] != eSound.NOT_SET)
			{
				// StopSound clears the first channel that holds the sound. Earlier matches are
				// already cleared, so this channel is the one stopped.
				StopSound(m_SoundsPlayedOnChannel[i]);
			}
		}
	}

	public void ChangeAmbient(int newAmbient)
	{
		// Requesting the current ambient again does nothing. A new clip is swapped in only after
		// FADE_OUT ends and the load is done.
		if (newAmbient != m_CurrentAmbient)
		{
			m_AmbientRequest = Resources.LoadAsync(m_AmbientsPath[newAmbient]);
			m_CurrentAmbient = newAmbient;
			m_AmbientSwitchState = eAmbientSwitch.FADE_OUT;
		}
	}

	public void TryPlaySound(eSound sound, float? delay = null, bool allowDuplicates = true, bool bForce = false)
	{
		// A sound that was never loaded leaves the struct at its default, with a null clip, so
		// nothing plays.
		m_SoundsLoaded.TryGetValue(sound, out m_TemporarySoundData);
		if (!allowDuplicates)
		{
			for (int i = 0; i < m_SoundsPlayedOnChannel.Length; i++)
			{
				if (m_SoundsPlayedOnChannel[i] == sound && m_Channels[i].isPlaying)
				{
					return;
				}
			}
		}
		if (m_TemporarySoundData.m_AudioClip != null)
		{
			if (!delay.HasValue)
			{
				PlaySound(m_TemporarySoundData.m_AudioClip, sound, m_TemporarySoundData.m_bLoop, bForce);
				return;
			}
			// Even a delay of 0 goes through the queue rather than playing at once.
			m_TemporarySoundData.delay = delay.Value;
			m_DelayedSounds.Add(m_TemporarySoundData);
		}
	}

	public void StopSound(eSound sound, bool bFadeOut = false)
	{
		if (!m_SoundsLoaded.ContainsKey(sound))
		{
			return;
		}
		for (int i = 0; i < m_Channels.Length; i++)
		{
			if (m_SoundsPlayedOnChannel[i] == sound)
			{
				if (!bFadeOut)
				{
					m_Channels[i].Stop();
					m_Channels[i].loop = false;
					m_SoundsPlayedOnChannel[i] = eSound.NOT_SET;
				}
				else
				{
					m_SoundsToFadeOut.Add(i);
				}
				// Only the first channel holding this sound is stopped or faded. Other channels
				// playing it carry on.
				break;
			}
		}
	}

	private void PlaySound(AudioClip soundToPlay, eSound sound = eSound.NOT_SET, bool bLoop = false, bool bForce = false)
	{
		// A channel playing a loop is kept. The scan steps up to 14 times to find one that is idle
		// or not looping. If every channel loops and plays, it comes back to the start and
		// replaces that channel.
		if (m_Channels[m_NextFreeChannel].loop && m_Channels[m_NextFreeChannel].isPlaying)
		{
			for (int i = 0; i < m_Channels.Length; i++)
			{
				m_NextFreeChannel++;
				if (m_NextFreeChannel >= m_Channels.Length)
				{
					m_NextFreeChannel = 0;
				}
				if (!m_Channels[m_NextFreeChannel].loop || !m_Channels[m_NextFreeChannel].isPlaying)
				{
					break;
				}
			}
		}
		// With sound off and no force, the clip and enum are still recorded but nothing is stopped
		// or started.
		if (m_Channels[m_NextFreeChannel].isPlaying && (m_bSoundEnabled || bForce))
		{
			m_Channels[m_NextFreeChannel].Stop();
		}
		m_SoundsPlayedOnChannel[m_NextFreeChannel] = sound;
		// A fade still running on this channel would silence the new sound.
		m_SoundsToFadeOut.Remove(m_NextFreeChannel);
		m_Channels[m_NextFreeChannel].clip = soundToPlay;
		if (m_bSoundEnabled || bForce)
		{
			m_Channels[m_NextFreeChannel].volume = 1f;
			m_Channels[m_NextFreeChannel].Play();
		}
		m_Channels[m_NextFreeChannel].loop = bLoop;
		m_NextFreeChannel++;
		if (m_NextFreeChannel >= m_Channels.Length)
		{
			m_NextFreeChannel = 0;
		}
	}

	private void LoadCommonSounds()
	{
		// The loop covers PLAYER_DEATH through SLOT_MACHINE_STOP. A missing path makes
		// Resources.Load return null, and that null clip is stored and later ignored by
		// TryPlaySound.
		for (eSound sound = eSound.PLAYER_DEATH; sound < eSound.END_OF_COMMON_SOUNDS; sound++)
		{
			m_TemporarySoundData.m_Type = sound;
			string path;
			if (m_SoundsPath.TryGetValue(sound, out path))
			{
				m_TemporarySoundData.m_AudioClip = (AudioClip)Resources.Load(path, typeof(AudioClip));
				m_TemporarySoundData.m_bLoop = IsSoundLooped(sound);
				// Add stores a copy, so reusing the scratch struct leaves earlier entries
				// unchanged.
				m_SoundsLoaded.Add(sound, m_TemporarySoundData);
			}
		}
	}

	private bool IsSoundLooped(eSound sound)
	{
		return false;
	}

	public void RegisterInGameSound(cIngameSound sound)
	{
		m_IngameSounds.Add(sound);
	}

	public void PauseIngameSounds(bool bEnabled)
	{
		// Nothing is paused or resumed while sound is off, so muted audio is not restarted.
		if (!m_bSoundEnabled)
		{
			return;
		}
		for (int i = 0; i < m_IngameSounds.Count; i++)
		{
			m_IngameSounds[i].SetSoundVolume(bEnabled ? 1f : 0f);
		}
		if (bEnabled)
		{
			m_Ambient.Play();
			for (int i = 0; i < m_Channels.Length; i++)
			{
				// Only channels that this method paused are restarted. The ambient is stopped and
				// started rather than paused.
				if (m_ChannelAudioPaused[i])
				{
					m_ChannelAudioPaused[i] = false;
					m_Channels[i].Play();
				}
			}
			return;
		}
		m_Ambient.Stop();
		for (int i = 0; i < m_Channels.Length; i++)
		{
			if (m_Channels[i].isPlaying)
			{
				m_ChannelAudioPaused[i] = true;
				m_Channels[i].Pause();
			}
		}
	}

	public void ToggleSounds(bool bEnabled)
	{
		// Turning sound off stops every channel and forgets its sound. Turning it on restarts only
		// the ambient.
		if (m_bSoundEnabled && !bEnabled)
		{
			for (int i = 0; i < m_Channels.Length; i++)
			{
				if (m_Channels[i].clip != null)
				{
					m_Channels[i].Stop();
				}
				m_SoundsPlayedOnChannel[i] = eSound.NOT_SET;
			}
		}
		m_bSoundEnabled = bEnabled;
		for (int i = 0; i < m_IngameSounds.Count; i++)
		{
			m_IngameSounds[i].SetSoundVolume(bEnabled ? 1f : 0f);
		}
		if (bEnabled)
		{
			m_Ambient.Play();
		}
		else
		{
			m_Ambient.Stop();
		}
	}

	public bool IsSoundEnabled()
	{
		return m_bSoundEnabled;
	}
}
