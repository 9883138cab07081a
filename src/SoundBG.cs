/*
 * Plays background music through one pooled SoundInstance taken at Init and reused for every
 * looping track. The mute state is loaded from and stored to PlayerPrefs.
 */
using UnityEngine;

public class SoundBG : MonoBehaviour
{
	SoundDictionary dictionary;
	SoundInstance 	instance;

	string key_soundBG = "__SOUNDBG__";

	public void PlayBackgroundSound(string soundName, float volume = 0.6f)
	{
		// Passing the clip that is already set keeps it playing without a restart, because
		// SoundInstance restarts a loop only when the clip changes.
		instance.SetClip(dictionary.GetClip(soundName), SoundPlayingMode.Looping, volume);
	}

	public void Init(SoundDictionary dictionary, SoundInstanceFactory factory)
	{
		this.dictionary = dictionary;
		this.instance = factory.GetInstance();

		instance.SetMute(PlayerPrefs.GetInt(key_soundBG, 0) == 1);
	}

	public void Stop()
	{
		instance.Stop();
	}

	public void Mute()
	{
		instance.SetMute(true);
		PlayerPrefs.SetInt(key_soundBG, 1);
	}

	public void Unmute()
	{
		instance.SetMute(false);
		PlayerPrefs.SetInt(key_soundBG, 0);
	}

	public void Toggle()
	{
		instance.SetMute(!instance.isMute);
		// The key is read after the mute flip, so the stored value matches the new state.
		PlayerPrefs.SetInt(key_soundBG, instance.isMute ? 1 : 0);
	}

	public bool isMute { get { return instance.isMute; } }
}
