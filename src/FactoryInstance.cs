/*
 * Instances count as available while their GameObject is inactive; Clear deactivates it, making it
 * available again.
 */
using UnityEngine;
using cakeslice;

public class FactoryInstance : MonoBehaviour
{
    /// <summary>
    /// Also true when an inactive parent hides this object.
    /// </summary>
    public virtual bool isAvaiable { get { return !gameObject.activeInHierarchy; } }

    public virtual void Init()
    {

    }

    public virtual void Clear()
    {
        gameObject.SetActive(false);
    }

    public virtual void ResetInstance()
    {

    }
}
