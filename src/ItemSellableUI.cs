/*
 * One shop cell that shows a sellable item and, on click, hands that item to the shop's info
 * panel; Load fills it and ResetInstance clears it for reuse.
 */
using UnityEngine;
using UnityEngine.UI;
using static HelperSystem;

public class ItemSellableUI : FactoryInstance
{
    [SerializeField]
    private Image backgroundImg;

    [SerializeField]
    private Image borderImg;

    [SerializeField]
    private Image itemImg;

    [SerializeField]
    private Text itemQuantityText;
    private SellableItemInfo sellableInfo;
    private PanelShopTabItemInfo itemInfo;

	public void Load(SellableItemInfo sellableInfo,PanelShopTabItemInfo itemInfo)
	{
        gameObject.SetActive(true);
        transform.localScale = Vector3.one;
        ItemDatabase itemDatabase = DatabaseSystem.Get<ItemDatabase>();
        ItemTemplateDatabase templateDatabase = itemDatabase.templateDatabase;
        ItemTemplate template = templateDatabase.GetTemplate(sellableInfo.itemId);

        // The border and background always use rarity 0 and grade 0, whatever the item; only the
        // icon depends on the item's template.
        borderImg.sprite = itemDatabase.itemUIDatabase.GetRarity(0).border;
        backgroundImg.sprite = itemDatabase.itemUIDatabase.GetGradeIcon(0);
        itemImg.sprite = template.GetItemIconAtGrade(0);

        itemQuantityText.text = sellableInfo.quantity.ToString();
        this.itemInfo = itemInfo;
        this.sellableInfo = sellableInfo;
    }

    public void OpenUIItem()
    {
        // After ResetInstance both references are null, so a click before the next Load only logs
        // a message.
        if(itemInfo != null && sellableInfo != null)
        {
            itemInfo.Load(sellableInfo);
        }
        else
        {
            Debug.Log("Wtf man");
        }
    }

    public override void ResetInstance()
    {
        sellableInfo = null;
        itemInfo = null;
    }
}
