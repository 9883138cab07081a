/*
 * Initialises each assigned third-party component at start. Get<T> returns the first component
 * whose exact runtime type is T, so subclasses of T do not match.
 */
using UnityEngine;

public class ThirdPartySystem : SU_SingletonSystem<ThirdPartySystem> 
{
	[SerializeField] BaseThirdParty[] parties;

	public override void StartSystem ()
	{
		base.StartSystem ();

		foreach (var party in parties)
			party.Init();
	}

	public static T Get<T>() where T : BaseThirdParty
	{
		foreach (var party in Instance.parties)
		{
			if (party.GetType().Equals(typeof(T)))
			{
				return party as T;
			}
		}

		return null;
	}
}
