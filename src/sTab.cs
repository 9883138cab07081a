/*
 * Tab shown and hidden by activating its object; Init starts it hidden, and RefreshTab is an empty
 * hook that sPanelTab.OpenTab calls when the tab is reopened.
 */
using UnityEngine;

public class sTab : MonoBehaviour
{
    public bool isActive
    {
        get { return gameObject.activeInHierarchy; }
    }

    public virtual void Init()
    {
        gameObject.SetActive(false);
    }

    public virtual void Open()
    {
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }

    public virtual void RefreshTab()
    {

    }
}
