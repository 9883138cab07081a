/*
 * Base holder for a typed profile. Its parse, load and save hooks do nothing until a subclass
 * overrides them.
 */
using UnityEngine;

public class ProfileFactory<T> where T : UserProfile
{
	protected T profile;

	public virtual T Profile { get { return profile; } }

	public virtual T ProfileFromJSON(string JSON)
	{
		return default(T);
	}

	public virtual void InitProfile ()  {}

	public virtual void SaveProfile () {}
}
