/*
 * Loads every AudioClip under a Resources path into a name-keyed map. GetClip returns null for an
 * unknown name.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundDictionary 
{
	Dictionary<string, AudioClip> dicts;

	SoundDictionary(string path)
	{
		dicts = new Dictionary<string, AudioClip>();
		var all = Resources.LoadAll<AudioClip>(path);

		foreach (var clip in all)
		{
			// Dictionary.Add throws on a repeated clip name, so clip names under the path must be
			// unique.
			dicts.Add(clip.name, clip);
		}
	}

	public static SoundDictionary LoadFromPath(string path)
	{
		return new SoundDictionary(path);
	}

	public AudioClip GetClip(string name)
	{
		if (dicts.ContainsKey(name))
		{
			return dicts[name];
		}

		return null;
	}
}
