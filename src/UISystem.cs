/*
 * Central registry for panels and popups, reached through static wrappers that forward to the
 * singleton instance. Panels are exclusive: there is one currentPanel and a remembered default,
 * and switching runs a fade coroutine. Popups form a stack of indices into popups. ShowPopup
 * pushes onto it; ClosePopup truncates it and marks the closing popup in lookingForCallback. The
 * popup reports back through PopupCloseCallback, which then shows the new top. StartSystem must
 * run before any registration, because it creates the lists.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class UISystem : SU_SingletonSystem<UISystem>
{
    private List<sPanel> panels;
    private List<sPopup> popups;

    /// <summary>
    /// Index into panels of the default panel; it keeps pointing at the same panel when earlier
    /// entries are removed.
    /// </summary>
    private int defaultIndexPanel;
    private sPanel currentPanel;
    /// <summary>
    /// Stack of indices into popups with the top last; the same index can appear more than once if
    /// a popup is shown twice.
    /// </summary>
    private List<int> popupContinueList;
    private sPopup currentPopup;

    private string defaultKeyFadeIn = "fadeIn";
    private string defaultKeyFadeOut = "fadeOut";
    /// <summary>
    /// Seconds waited for each fade in OpenPanelHelper.
    /// </summary>
    private float defaultTime = 1f;

    private EventSystem evt;

    // Deal with spam popup
    private sPopup lookingForCallback;

    public override void StartSystem()
    {
        base.StartSystem();

        panels = new List<sPanel>();
        popups = new List<sPopup>();
        popupContinueList = new List<int>();
    }

    private void _EnableUIInteractive(bool enable)
    {
        if (evt == null)
        {
            // EventSystem.current is read once and cached, so later calls toggle that same
            // EventSystem.
            evt = EventSystem.current;
        }
        evt.enabled = enable;
    }

    public static void EnableUIInteractive(bool enable)
    {
        SU_SingletonSystem<UISystem>.Instance._EnableUIInteractive(enable);
    }

    private void _RegisterPanel(sPanel panel)
    {
        if(panels.Contains(panel) == false)
        {
            panels.Add(panel);
        }
        else
        {
            Debug.Log("Can't register panel " + panel.name);
        }
    }

    public static void RegisterPanel(sPanel panel)
    {
        SU_SingletonSystem<UISystem>.Instance._RegisterPanel(panel);
    }

    private void _RegisterDefaultPanel(sPanel panel)
    {
        if (panels.Contains(panel) == false)
        {
            panels.Add(panel);
            // A newly added default panel is last, so its index is Count - 1; an already
            // registered one keeps its position.
            defaultIndexPanel = panels.Count - 1;
        }
        else
        {
            defaultIndexPanel = panels.IndexOf(panel);
        }
            

        // The default panel becomes current without Open being called, so its visibility is left
        // as it is.
        currentPanel = panel;
    }

    public static void RegisterDefaultPanel(sPanel panel)
    {
        SU_SingletonSystem<UISystem>.Instance._RegisterDefaultPanel(panel);
    }

    private void _UnregisterPanel(sPanel panel)
    {
        if (panels.Contains(panel) == true)
        {
            int aux = panels.IndexOf(panel);

            // Example: with panels A, B, C and C as default (2), removing A shifts C to 1 and the
            // decrement follows it. Removing the default itself falls back to index 0.
            if (aux == defaultIndexPanel)
            {
                defaultIndexPanel = 0;
            }
            else if( aux < defaultIndexPanel)
            {
                defaultIndexPanel--;
            }

            panels.RemoveAt(aux);
        }
    }

    public static void UnregisterPanel(sPanel panel)
    {
        SU_SingletonSystem<UISystem>.Instance._UnregisterPanel(panel);
    }

    private T _GetPanel<T>() where T : sPanel
    {
        for (int i = 0; i < panels.Count; ++i)
        {
            // Matches the exact runtime type, so asking for T does not find a subclass of T.
            if (typeof(T).Equals(panels[i].GetType()))
            {
                return panels[i] as T;
            }
        }
        Debug.Log("A panel type" + typeof(T).Name + " didnt got registered");
        return null;
    }

    public static T GetPanel<T>() where T : sPanel
    {
        return SU_SingletonSystem<UISystem>.Instance._GetPanel<T>();
    }

    private T _OpenPanel<T>() where T : sPanel
    {
        for (int i = 0; i < panels.Count; ++i)
        {
            if(typeof(T).Equals(panels[i].GetType()))
            {
                // Reopening the current panel skips the fade and just returns it.
                if(currentPanel != panels[i])
                {
                    StartCoroutine(OpenPanelHelper(currentPanel, panels[i]));
                }
                // currentPanel switches at once, while the visible change runs over two
                // defaultTime waits in the coroutine.
                currentPanel = panels[i];

                return panels[i] as T;
            }
        }
        return null;
    }

    private IEnumerator OpenPanelHelper(sPanel close, sPanel open)
    {
        // Input is off for the whole swap, so clicks during the two fades are ignored. The closing
        // panel needs an Animator with a fadeOut state, and the opening one needs one with a
        // fadeIn state.
        EnableUIInteractive(false);
        Animator anim = close.GetComponent<Animator>();

        // FadeOut
        anim.Play(defaultKeyFadeOut);
        yield return Utils.Yielder.GetTimeYielder(defaultTime);
        close.Close();

        // FadeIn
        open.Open();
        anim = open.GetComponent<Animator>();
        anim.Play(defaultKeyFadeIn);
        yield return Utils.Yielder.GetTimeYielder(defaultTime);

        EnableUIInteractive(true);
    }

    public static T OpenPanel<T>() where T : sPanel
    {
        return SU_SingletonSystem<UISystem>.Instance._OpenPanel<T>();
    }

    private void _OpenDefaultPanel()
    {
        int aux = panels.IndexOf(currentPanel);

        // Unlike OpenPanel, this swaps immediately, with no fade and no input lock.
        if(aux != defaultIndexPanel)
        {
            currentPanel.Close();

            currentPanel = panels[defaultIndexPanel];
            currentPanel.Open();
        }
    }

    public static void OpenDefaultPanel()
    {
        SU_SingletonSystem<UISystem>.Instance._OpenDefaultPanel();
    }

    private void _OnUserPressPhysicButton()
    {
        // An open popup takes the back press before the panel does.
        if(currentPopup != null)
        {
            currentPopup.OnPhysicBackButtonDown();
        }
        else if(currentPanel != null)
        {
            currentPanel.OnPhysicBackButtonDown();
        }
    }

    public static void OnUserPressPhysicButton()
    {
        SU_SingletonSystem<UISystem>.Instance._OnUserPressPhysicButton();
    }

    private void _RegisterPopup(sPopup popup)
    {
        if (popups.Contains(popup) == false)
        {
            popups.Add(popup);
        }
    }

    public static void RegisterPopup(sPopup popup)
    {
        SU_SingletonSystem<UISystem>.Instance._RegisterPopup(popup);
    }

    private void _UnregisterPopup(sPopup popup)
    {
        if (popups.Contains(popup) == true)
        {
            popups.Remove(popup);
        }
    }

    public static void UnregisterPopup(sPopup popup)
    {
        SU_SingletonSystem<UISystem>.Instance._UnregisterPopup(popup);
    }

    private T _ShowPopup<T>() where T : sPopup
    {
        for(int i = 0; i < popups.Count; ++i)
        {
            if(typeof(T).Equals(popups[i].GetType()))
            {
                currentPopup = popups[i];

                // While a closing popup has not yet called back, the new popup becomes current but
                // stays hidden; _PopupCloseCallback shows it once that close finishes.
                if (lookingForCallback == null)
                {
                    currentPopup.Show();
                }

                popupContinueList.Add(i);
                return popups[i] as T;
            }
        }
        return null;
    }

    /// <summary>
    /// True hides the current panel and false shows it again.
    /// </summary>
    private void _TemporaryHidePanel(bool hide)
    {
        if (currentPanel != null)
        {
            currentPanel.gameObject.SetActive(!hide);
        }
    }

    public static void TemporaryHidePanel(bool hide)
    {
        SU_SingletonSystem<UISystem>.Instance._TemporaryHidePanel(hide);
    }

    public static T ShowPopup<T>() where T : sPopup
    {
        return SU_SingletonSystem<UISystem>.Instance._ShowPopup<T>();
    }

    private T _GetPopup<T>() where T : sPopup
    {
        for (int i = 0; i < popups.Count; ++i)
        {
            if (typeof(T).Equals(popups[i].GetType()))
            {
                return popups[i] as T;
            }
        }
        return null;
    }

    public static T GetPopup<T>() where T : sPopup
    {
        return SU_SingletonSystem<UISystem>.Instance._GetPopup<T>();
    }

    private void _ClosePopup(sPopup popup)
    {
        int popUpIndex = popups.IndexOf(popup);

        // A popup that is not registered is only logged; the stack and currentPopup stay as they
        // were.
        if (popUpIndex < 0)
        {
            Debug.Log("This popup has not registered");
        }
        else
        {
            lookingForCallback = popup;

            if (popupContinueList.Contains(popUpIndex))
            {
                int aux = popupContinueList.IndexOf(popUpIndex);
                // i is decremented and incremented on each pass, so it stays at aux and every
                // entry from aux to the end is removed. Example: closing 5 in the stack 3, 5, 7
                // leaves 3, which becomes current.
                for (int i = aux; i < popupContinueList.Count; --i, ++i)
                {
                    popupContinueList.RemoveAt(i);
                }

                if (popupContinueList.Count > 0)
                {
                    currentPopup = popups[popupContinueList[popupContinueList.Count - 1]];
                }
                else
                {
                    currentPopup = null;
                }
            }
            else
            {
                // A popup that was never pushed still clears currentPopup.
                currentPopup = null;
            }

            // Closed after currentPopup moves on, so a synchronous callback shows the new top and
            // not the popup being closed.
            popup.ForceClose();
        }
    }

    public static void PopupCloseCallback(sPopup popup)
    {
        SU_SingletonSystem<UISystem>.Instance._PopupCloseCallback(popup);
    }

    private void _PopupCloseCallback(sPopup popup)
    {
        // Only the popup whose close is pending clears lookingForCallback; callbacks from other
        // popups, such as those from sPopup.Hide, are ignored.
        if (ReferenceEquals(popup, lookingForCallback))
        {
            lookingForCallback = null;

            if (currentPopup != null)
            {
                currentPopup.Show();
            }
        }
    }

    public static void ClosePopup(sPopup popup)
    {
        SU_SingletonSystem<UISystem>.Instance._ClosePopup(popup);
    }

    void Update()
    {
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            // A release of the Escape key is routed to the back handling of the top popup or of
            // the current panel.
            OnUserPressPhysicButton();
        }
    }
}
