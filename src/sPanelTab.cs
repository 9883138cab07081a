/*
 * Panel holding a set of tabs, one open at a time, with optional highlight images in tabSelects
 * that match tabs by index. Opening the panel resets it to defaultIndex. OpenTab switches tabs or,
 * when asked for the current one, calls that tab's RefreshTab.
 */
using UnityEngine;
using UnityEngine.UI;

public class sPanelTab : sPanel
{
    // Tabs
    [SerializeField]
    protected sTab[] tabs;

    [SerializeField]
    private Image[] tabSelects;

    [SerializeField]
    private Sprite tabSelectOn;

    [SerializeField]
    private Sprite tabSelectOff;

    [SerializeField]
    protected int defaultIndex;
    protected int currentIndex;

    public override void Init()
    {
        base.Init();

        foreach(sTab tab in tabs)
        {
            tab.Init();
        }
    }

    public override void Open()
    {
        base.Open();
        DefaultActionOnOpen();
    }

    public virtual void DefaultActionOnOpen()
    {
        RefreshTab();
    }

    public virtual void RefreshTab()
    {
        foreach (sTab tab in tabs)
        {
            // isActive uses activeInHierarchy, so every tab that is actually showing is closed
            // before the default opens.
            if(tab.isActive)
            {
                tab.Close();
            }
        }

        if (tabSelects.Length > 0)
        {
            // The old highlight is turned off before currentIndex moves, so only one highlight
            // stays on.
            tabSelects[currentIndex].sprite = tabSelectOff;
        }

        currentIndex = defaultIndex;
        tabs[currentIndex].Open();

        if (tabSelects.Length > 0)
        {
            tabSelects[currentIndex].sprite = tabSelectOn;
        }
    }

    public void OpenTab(int tabIndex)
    {
        if(currentIndex != tabIndex)
        {
            tabs[currentIndex].Close();

            if(tabSelects.Length > 0)
            {
                tabSelects[currentIndex].sprite = tabSelectOff;
            }

            currentIndex = tabIndex;
            tabs[currentIndex].Open();

            if (tabSelects.Length > 0)
            {
                tabSelects[currentIndex].sprite = tabSelectOn;
            }
        }
        else
        {
            tabs[tabIndex].RefreshTab();
        }
    }

    public T GetTab<T>(int tabIndex) where T : sTab
    {
        // Returns null if the tab at that index is not a T.
        return tabs[tabIndex] as T;
    }
}
