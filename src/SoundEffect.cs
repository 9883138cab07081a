/*
 * Plays one-shot effects, taking a free pooled SoundInstance for each call so effects can overlap.
 * A mute flag loaded from PlayerPrefs suppresses playback.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour 
{
	SoundDictionary 		dictionary;
	SoundInstanceFactory	factory;

	bool					m_isMute;

	string key_soundFx = "__SOUNDFX__";

	public void Init(SoundDictionary dictionary, SoundInstanceFactory factory)
	{
		this.dictionary = dictionary;
		this.factory = factory;

		m_isMute = PlayerPrefs.GetInt(key_soundFx, 0) == 1;
	}

	public void PlaySoundEffect(string soundName, float volume = 1)
	{
		if (m_isMute) return;

		if (dictionary != null && factory != null)
		{
			var clip = dictionary.GetClip(soundName);
			// An unknown name plays nothing and takes no instance from the pool.
			if (clip != null)
			{
				var instance = factory.GetInstance();
				instance.SetClip(clip, SoundPlayingMode.OneShot, volume);
			}
		}
	}

	public bool isMute { get { return m_isMute; } }

	/// <summary>
	/// Mute and Unmute change only the in-memory flag; only Toggle writes it to PlayerPrefs.
	/// </summary>
	public void Mute()
	{
		m_isMute = true;
	}

	public void Unmute()
	{
		m_isMute = false;
	}

	public void Toggle()
	{
		m_isMute = !m_isMute;
		PlayerPrefs.SetInt(key_soundFx, m_isMute ? 1 : 0);
	}
}
