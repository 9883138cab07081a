using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one shop entry: the item, its quantity and its price after the discount.
/// </summary>
public class PanelShopTabItemInfo : MonoBehaviour
{
    [SerializeField]
    private Image itemImg;

    [SerializeField]
    private Text itemNameText;

    [SerializeField]
    private Text itemDescriptionText;

    [SerializeField]
    private Text itemQuantityText;

    [SerializeField]
    private Text itemPriceText;

    /// <summary>
    /// The price is basePrice per unit with discountRate percent taken off: 100 for 2 units at 10
    /// percent off is 180, in gems when sellGem is set.
    /// </summary>
    public void Load(SellableItemInfo sellableInfo)
    {
        gameObject.SetActive(true);
        ItemTemplate template = DatabaseSystem.Get<ItemDatabase>().templateDatabase.GetTemplate(sellableInfo.itemId);

        itemImg.sprite = template.GetItemIconAtGrade(0);
        itemNameText.text = template.baseName;
        itemDescriptionText.text = template.description;
        itemQuantityText.text = sellableInfo.quantity.ToString();

        int price = template.basePrice * sellableInfo.quantity * (100 - sellableInfo.discountRate) / 100;
        itemPriceText.text = string.Format("{0} {1}", price, sellableInfo.sellGem ? "Gem" : "Gold");
    }
}
