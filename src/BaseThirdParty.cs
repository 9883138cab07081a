/*
 * Abstract component base whose Init is called by ThirdPartySystem at start.
 */
using UnityEngine;

public abstract class BaseThirdParty : MonoBehaviour 
{
	public abstract void Init ();
}
