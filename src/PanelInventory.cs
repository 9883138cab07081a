/*
 * Inventory screen whose open step titles the shared header, logs the screen, refreshes the active
 * tab and requests tutorial 3.
 */
using UnityEngine;

public class PanelInventory : sPanelTab
{
    [SerializeField]
    private ShareContent shareContent;

    [SerializeField]
    private ItemEquipmentUIFactory factory;

    public override void Init()
    {
        base.Init();
        factory.Init();

    }

    public override void Open()
    {
        base.Open();
        shareContent.SetTitle("Inventory");
        ThirdPartySystem.Get<GoogleAnalytics>().LogScreen("Inventory");
        ReloadInventory();

        UISystem.ShowPopup<PopupTutorial>().OpenTutorial(3);
    }

    /// <summary>
    /// The active tab must implement InventoryReload, or the cast yields null and the call throws.
    /// </summary>
    public void ReloadInventory()
    {
        (tabs[currentIndex] as InventoryReload).Reload();
    }

    public override void OnPhysicBackButtonDown()
    {
        UISystem.OpenPanel<PanelMain>();
    }
}
