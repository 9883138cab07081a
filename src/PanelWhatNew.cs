/*
 * Panel that shows the What's New page, with one exit back to the main menu.
 */
using UnityEngine;

public class PanelWhatNew : sPanel
{
    [SerializeField]
    private ShareContent shareContent;

    public override void Open()
    {
        base.Open();
        shareContent.SetTitle("What's New?");
    }

    public void OpenMainmenu()
    {
        UISystem.OpenPanel<PanelMain>();
    }
}
