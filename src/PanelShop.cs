/*
 * Shop panel that titles the header, logs the screen and requests tutorial 4 when opened. The back
 * button returns to the main menu.
 */
using UnityEngine;

public class PanelShop : sPanelTab
{
    [SerializeField]
    private ShareContent shareContent;

    public override void Open()
    {
        base.Open();
        shareContent.SetTitle("Shop");
        ThirdPartySystem.Get<GoogleAnalytics>().LogScreen("Shop");

        UISystem.ShowPopup<PopupTutorial>().OpenTutorial(4);
    }

    public override void OnPhysicBackButtonDown()
    {
        UISystem.OpenPanel<PanelMain>();
    }
}
