/*
 * Opening the Adventure panel sets the shared title, logs the screen to analytics and shows a
 * tutorial popup; the back button steps back through the tabs before leaving.
 */
using static HelperSystem;
using UnityEngine;

/// <summary>
/// Panel chính của Adventure
/// là chỗ để giao diện chọn stage và  
/// </summary>
public class PanelAdventure : sPanelTab
{
    [SerializeField]
    private ShareContent shareContent;

    public override void Open()
    {
        base.Open();
        shareContent.SetTitle("Adventure");
        ThirdPartySystem.Get<GoogleAnalytics>().LogScreen("Adventure");
        UISystem.ShowPopup<PopupTutorial>().OpenTutorial(5);
    }

    public override void DefaultActionOnOpen()
    {
        base.DefaultActionOnOpen();
    }

    public override void OnPhysicBackButtonDown()
    {
        // On tab 2, back opens tab 1; on tab 0, it opens the main panel instead.
        if (currentIndex > 0)
        {
            OpenTab(currentIndex -1);
        }
        else
        {
            UISystem.OpenPanel<PanelMain>();

        }
    }
}
