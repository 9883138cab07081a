/*
 * Base popup: Init registers and hides it, and Close goes through UISystem.ClosePopup, which
 * updates the popup stack before ForceClose runs.
 */
using UnityEngine;

public class sPopup : MonoBehaviour
{
    public virtual void Init()
    {
        UISystem.RegisterPopup(this);
        gameObject.SetActive(false);
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        // Hide bypasses the stack, so UISystem acts on this callback only if a close is pending
        // for this popup.
        UISystem.PopupCloseCallback(this);
        gameObject.SetActive(false);
    }

    public void Close()
    {
        UISystem.ClosePopup(this);
    }

    public virtual void ForceClose()
    {
        UISystem.PopupCloseCallback(this);
        gameObject.SetActive(false);
    }

    public virtual void OnPhysicBackButtonDown()
    {
        Close();
    }

    protected virtual void OnDestroy()
    { }
}
