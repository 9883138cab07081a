/*
 * Opening the Alchemy panel sets the shared title, logs the screen to analytics and shows a
 * tutorial popup; the back button always returns to the main panel.
 */
using static HelperSystem;
using UnityEngine;

public class PanelAlchemy : sPanelTab
{

    [SerializeField]
    private ShareContent shareContent;


    public override void Open()
    {
        base.Open();
        shareContent.SetTitle("Alchemy");
        ThirdPartySystem.Get<GoogleAnalytics>().LogScreen("Alchemy");
        UISystem.ShowPopup<PopupTutorial>().OpenTutorial(7);
    }

    public override void OnPhysicBackButtonDown()
    {
        UISystem.OpenPanel<PanelMain>();
    }
}
