/*
 * Creates the shared GameData at start and exposes it through a static accessor.
 */
using UnityEngine;

public class GameSystem : SU_SingletonSystem<GameSystem> 
{
	GameData data;

	public static GameData gameData { get { return Instance.data; } }

	public override void StartSystem ()
	{
		base.StartSystem ();
		data = new GameData();
	}
}
