/*
 * Main menu panel that titles the header, logs the screen, requests tutorial 1 when opened, and
 * opens the other panels from its buttons.
 */
using UnityEngine;

public class PanelMain : sPanel
{
    [SerializeField]
    private ShareContent shareContent;

    public override void Open()
    {
        base.Open();
        shareContent.SetTitle("Main Menu");
        ThirdPartySystem.Get<GoogleAnalytics>().LogScreen("Main Menu");

        UISystem.ShowPopup<PopupTutorial>().OpenTutorial(1);
    }

    public void OpenAdventure()
    {
        UISystem.OpenPanel<PanelAdventure>().RefreshTab();
    }

    public void OpenShop()
    {
        UISystem.OpenPanel<PanelShop>();
    }

    public void OpenInstanceMap()
    {
        UISystem.OpenPanel<PanelInstance>();
    }

    public void OpenAlchemy()
    {
        UISystem.OpenPanel<PanelAlchemy>();
    }
}
