/*
 * Pooled audio player that counts as available while its GameObject is inactive. SetClip activates
 * it. For a one-shot, a coroutine deactivates it again after the clip's length, returning it to
 * the pool. A looping clip keeps it active.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class SoundInstance : FactoryInstance
{
	[SerializeField] AudioSource m_source;

	Coroutine coroutine;

	public override void Init ()
	{
		gameObject.SetActive(false);
	}

	public override bool isAvaiable { get { return !this.gameObject.activeInHierarchy; } }

	public void SetClip(AudioClip clip, SoundPlayingMode mode = SoundPlayingMode.OneShot, float volume = 0.6f)
	{
		gameObject.SetActive(true);

		// A loop restarts only when the clip differs from the current one, so replaying the same
		// music continues without a jump.
		bool warmStarted = !clip.Equals(m_source.clip);
		m_source.clip = clip;
		m_source.volume = volume;
		
		// Any new clip cancels a pending one-shot timer, so the source is deactivated only after
		// the latest one-shot has played, and never under a looping clip.
		if (coroutine != null)
		{
			StopCoroutine(coroutine);
			coroutine = null;
		}
		
		switch (mode)
		{
		case SoundPlayingMode.OneShot:
			
			m_source.loop = false;
			m_source.Play();
			
			coroutine = StartCoroutine(Wait(clip.length));
			
			break;
			
		case SoundPlayingMode.Looping:
			
			if (warmStarted)
				m_source.Play();
			
			m_source.loop = true;
			
			break;
		}
	}

	/// <summary>
	/// Stop leaves the GameObject active, so the instance stays out of the pool.
	/// </summary>
	public void Stop()
	{
		m_source.Stop();
		m_source.clip = null;
	}

	IEnumerator Wait(float length)
	{
		yield return Utils.Yielder.GetTimeYielder(length);
		gameObject.SetActive(false);
	}

	public void SetMute(bool mute)
	{
		m_source.mute = mute;
	}

	public bool isMute	{ get { return m_source.mute; } }
}
