/*
 * At start, loads the clip dictionary from dictionaryPath, fills the sound pool and hands both to
 * the effect and background players. The pool must be initialised before those Init calls, because
 * SoundBG takes an instance straight away.
 */
using UnityEngine;

public class SoundSystem : SU_SingletonSystem<SoundSystem> 
{
	public string			dictionaryPath;
	SoundDictionary			soundDictionary;

	[SerializeField] SoundInstanceFactory		soundFactory;
	[SerializeField] SoundEffect				soundEffect;
	[SerializeField] SoundBG					soundBG;

	public static SoundEffect soundEffects { get { return Instance.soundEffect; } }
	public static SoundBG soundBGs { get { return Instance.soundBG; } }

	public override void StartSystem ()
	{
		base.StartSystem();

		soundDictionary = SoundDictionary.LoadFromPath(dictionaryPath);
		soundFactory.Init();
		soundEffect.Init(soundDictionary, soundFactory);
		soundBG.Init(soundDictionary, soundFactory);
	}
}
