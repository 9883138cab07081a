/*
 * Base for databases that DatabaseSystem finds by type and initializes.
 */
using UnityEngine;


public abstract class BaseDatabase : MonoBehaviour {
    public abstract void Init();
}
