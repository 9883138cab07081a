/*
 * Initialises the scene's HelperLog at start and exposes it statically as Log.
 */
using UnityEngine;

public class HelperSystem : SU_SingletonSystem<HelperSystem> 
{
	[SerializeField] HelperLog log;

	public override void StartSystem ()
	{
		base.StartSystem();

		log.Init();
	}

	public static HelperLog Log { get { return Instance.log; } }
}
