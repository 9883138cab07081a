/*
 * Caches coroutine yield objects so they are reused instead of allocated for each wait.
 */
using UnityEngine;
using System.Collections.Generic;

public class HelperYield  
{
	Dictionary<float, WaitForSeconds> yieldDict;
	WaitForEndOfFrame waitforendofframe = new WaitForEndOfFrame();
	WaitForFixedUpdate waitforfixedupdate = new WaitForFixedUpdate();

	public HelperYield()
	{
		waitforendofframe = new WaitForEndOfFrame();
		waitforfixedupdate = new WaitForFixedUpdate();
		yieldDict = new Dictionary<float, WaitForSeconds>();
	}

	public WaitForEndOfFrame waitForEndOfFrame { get { return waitforendofframe; } }
	public WaitForFixedUpdate waitForFixedUpdate { get { return waitforfixedupdate; } }

	/// <summary>
	/// Entries are keyed by exact float value, so 0.5f and 0.50001f get separate WaitForSeconds
	/// objects. Entries are never removed.
	/// </summary>
	public WaitForSeconds GetTimeYielder(float second)
	{
		if (!yieldDict.ContainsKey(second))
		{
			yieldDict.Add(second, new WaitForSeconds(second));
		}

		return yieldDict[second];
	}
}
