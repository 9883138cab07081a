/*
 * Equipment panel with one ItemEquipmentUI per avatar slot, each filled from the matching field of
 * the saved inventory. Open sets the title, logs the screen, reloads all eight slots and shows a
 * tutorial popup; back returns to the main panel. TestButton builds a fixed sample item and shows
 * it in the item info popup.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using static HelperSystem;

/// <summary>
/// Panel của Equipment
/// con item UI phía dưới là các ui cho vị trí trang bị của avatar để hiển thị các thông tin về item
/// </summary>
public class PanelEquipment : sPanel
{
    [SerializeField]
    private ShareContent shareContent;
    public ItemEquipmentUI head;
    public ItemEquipmentUI armor;
    public ItemEquipmentUI shield;
    public ItemEquipmentUI amulet;
    public ItemEquipmentUI leftRing;
    public ItemEquipmentUI rightRing;
    public ItemEquipmentUI weapon;
    public ItemEquipmentUI charm;

    public void TestButton()
    {
        ItemEquipmentData.Builder builder = new ItemEquipmentData.Builder();
        ItemPropertyValue[] properties = new ItemPropertyValue[]
        {
            new ItemPropertyValue(ItemStat.MAX_DAMAGE_POINT,10),
            new ItemPropertyValue(ItemStat.ATTACK_RATING_POINT,55),
            new ItemPropertyValue(ItemStat.HITPOINT_POINT,90)
        };

        // The sample item is level 3 with template id 1, no base properties, and extra properties
        // max damage 10, attack rating 55 and hit points 90.
        builder.CreateItem().SetItemLevel(3).SetTemplateId(1).SetBaseProperties(new ItemPropertyValue[0]).SetExtraProperties(properties);

        // Logs whether the popup lookup returned null; the next line requests the popup again
        // before using it.
        Debug.Log(UISystem.ShowPopup<PopupEquipmentItemInfo>() == null);

        UISystem.ShowPopup<PopupEquipmentItemInfo>().LoadItem(builder.Build());
    }

    public void OpenHeroInformationPopup()
    {
        UISystem.ShowPopup<PopupHeroInformation>();
    }

	public override void Open()
	{
		base.Open();
        shareContent.SetTitle("Equipment");
        ThirdPartySystem.Get<GoogleAnalytics>().LogScreen("Equipment");
        // Runs on every open so the slots match the inventory even if it changed while the panel
        // was closed.
        Refresh();
        UISystem.ShowPopup<PopupTutorial>().OpenTutorial(2);
	}


	public void Refresh()
	{
		head.LoadItem(GameSystem.gameData.Inventory.head);
		armor.LoadItem(GameSystem.gameData.Inventory.armor);
		shield.LoadItem(GameSystem.gameData.Inventory.shield);
		amulet.LoadItem(GameSystem.gameData.Inventory.amulet);
		leftRing.LoadItem(GameSystem.gameData.Inventory.leftRing);
		rightRing.LoadItem(GameSystem.gameData.Inventory.rightRing);
		weapon.LoadItem(GameSystem.gameData.Inventory.weapon);
		charm.LoadItem(GameSystem.gameData.Inventory.charm);
	}

    public override void OnPhysicBackButtonDown()
    {
        UISystem.OpenPanel<PanelMain>();
    }
}
