using static HelperSystem;
using UnityEngine;

/// <summary>
/// PanelInstance dùng để hiển thị các UI liên quan đến ải và từng ải sẽ được hiển thị theo tabs
/// </summary>
public class PanelInstance : sPanelTab
{
    [SerializeField]
    private ShareContent shareContent;

    /// <summary>
    /// Unlike the other panels, this one sends no analytics screen event.
    /// </summary>
    public override void Open()
    {
		base.Open();
        shareContent.SetTitle("Instance");
        // Tutorial 6 belongs to the Instance screen.
        UISystem.ShowPopup<PopupTutorial>().OpenTutorial(6);
    }

    public override void OnPhysicBackButtonDown()
    {
        UISystem.OpenPanel<PanelMain>();
    }

}
