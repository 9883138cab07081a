/*
 * Creates and loads the local profile at start. GameData reads and writes through localProfile.
 */
using UnityEngine;

public class ProfileSystem : SU_SingletonSystem<ProfileSystem>
{
	LocalProfile local;

	public static LocalProfile localProfile { get { return Instance.local; } } 

	public override void StartSystem ()
	{
		base.StartSystem();

		local = new LocalProfile();
		local.InitProfile();
	}
}
