/*
 * Item detail popup for the inventory, with one LoadItem overload for stackable items and one for
 * equipment. Both overloads fill the texts and icon, store the item and its computed price, and
 * show or hide the Use button. Use only acts on equipment: it tries to equip the item and, on
 * success, reloads the inventory and saves. Sell removes the item, adds the stored price to gold,
 * reloads, saves and logs an analytics event. Init must run first, because it creates the
 * StringBuilders that both LoadItem overloads clear and fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class PopupInventoryItemInfo : sPopup {
    [SerializeField]
    private Text itemNameTxt;
    [SerializeField]
    private Text itemLevelTxt;
    [SerializeField]
    private Text itemGradeTxt;
    [SerializeField]
    private Text itemRarityTxt;
    [SerializeField]
    private Text itemDescription;
    [SerializeField]
    private Text itemTypeText;
    [SerializeField]
    private Text itemPriceText;
    [SerializeField]
    private Image itemIcon;
    [SerializeField]
    private Image itemGradeIcon;
    [SerializeField]
    private Image itemPropertyBG;
    /// <summary>
    /// Set by both LoadItem overloads and read by Use and Sell.
    /// </summary>
    private ItemData data;
    /// <summary>
    /// The price is computed at load time, so Sell pays exactly the amount shown.
    /// </summary>
    private int itemPrice;
    [SerializeField]
    private ScrollRect scrollRect;

    private StringBuilder statBuilder;
    private StringBuilder nameBuilder;

    /// <summary>
    /// Hidden for stackable items and shown for equipment, since Use only handles equipment.
    /// </summary>
    public GameObject buttonUse;

    public override void Init () {
        base.Init ();
        statBuilder = new StringBuilder ();
        nameBuilder = new StringBuilder ();
    }

    public override void Show () {
        base.Show ();
        scrollRect.verticalNormalizedPosition = 1f;
    }

    /// <summary>
    /// For stackables, the level text shows the quantity, and the grade is derived from ILevel, so
    /// ILevel 0 gives grade 1. The price is basePrice times quantity: 15 × 4 = 60.
    /// </summary>
    public void LoadItem (ItemStackableData data) {
        statBuilder.Length = 0;

        ItemDatabase database = DatabaseSystem.Get<ItemDatabase> ();
        ItemTemplate template = database.templateDatabase.GetTemplate (data.TemplateId);

        itemNameTxt.text = template.baseName;

        int level = data.ILevel;
        int grade = level / 10 + 1;
        level %= 10;

        itemNameTxt.text = template.baseName;
        itemLevelTxt.text = data.quantity.ToString ();
        itemGradeTxt.text = string.Format ("Grade: <color=green>{0}</color>", grade);

        itemPrice = template.basePrice * data.quantity;
        itemPriceText.text = itemPrice.ToString ();

        statBuilder.AppendLine (template.description);
        itemDescription.text = statBuilder.ToString ();

        itemIcon.sprite = template.GetItemIconAtGrade (grade);

        this.data = data;
        // The Use button is hidden because Use ignores data that is not equipment.
        buttonUse.SetActive (false);
    }

    public void LoadItem (ItemEquipmentData data) {
        statBuilder.Length = 0;
        nameBuilder.Length = 0;
        ItemDatabase database = DatabaseSystem.Get<ItemDatabase> ();
        ItemTemplate template = database.templateDatabase.GetTemplate (data.TemplateId);
        ItemType type = database.typeDatabase.GetType (template.typeId);
        ItemStatDatabase statDatabase = database.statDatabase;
        // Rarity is chosen by the count of extra options.
        ItemRarityInfo rarity = database.itemUIDatabase.GetRarity (data.extraOptionCount);

        int level = data.ILevel;
        int grade = data.IGrade;

        itemLevelTxt.text = string.Format ("+{0}", level);
        itemGradeTxt.text = string.Format ("Grade: <color=green>{0}</color>", grade);

        itemRarityTxt.text = string.Format ("Rarity: <color={0}>{1}</color>", rarity.rarityHexColor, rarity.rarityName);
        itemTypeText.text = type.name;
        itemGradeIcon.sprite = rarity.border;
        itemPropertyBG.sprite = database.itemUIDatabase.GetGradeIcon (grade);

        //cal price
        int price = template.basePrice + (data.ILevel + (data.IGrade - 1) * 10) * template.goldPerLevel;
        // This is the same formula as the equipped-item popup. Level 3, grade 2, base 100 and
        // goldPerLevel 5 give 100 + 13 * 5 = 165.
        itemPrice = price;
        itemPriceText.text = price.ToString ();

        ItemStatInfo statInfo;

        if (!string.IsNullOrEmpty (template.description)) {
            statBuilder.AppendLine (template.description);
        }
        statBuilder.AppendLine ("Information: ");
        statBuilder.AppendLine ();

        nameBuilder.Append (string.Format ("<color={0}>", rarity.rarityHexColor));
        string statDescription;
        foreach (var prop in data.basePs) {
            statInfo = statDatabase.GetStat (prop.propertyId);
            statDescription = statInfo.GetPropertyDescription (prop.value);

            statBuilder.AppendLine (string.Format ("<color=#565656>{0}</color>", statDescription));
        }
        if (data.hasExtraProperty ()) {
            // A header line separates the grey base stats from the blue extra stats that follow.
            statBuilder.AppendLine ("Extra Stats :");
            foreach (var prop in data.extraPs) {
                statInfo = statDatabase.GetStat (prop.propertyId);
                statDescription = statInfo.GetPropertyDescription (prop.value);

                statBuilder.AppendLine (string.Format ("<color=#003399>{0}</color>", statDescription));
            }
            foreach (var prop in data.extraPs) {
                statInfo = statDatabase.GetStat (prop.propertyId);

                // Non-empty affixes are prefixed to the base name, each followed by a space,
                // inside the rarity colour tag.
                if (!string.IsNullOrEmpty (statInfo.GetAffixes (prop.value))) {
                    nameBuilder.Append (statInfo.GetAffixes (prop.value));
                    nameBuilder.Append (" ");
                }
            }

            nameBuilder.Append (template.baseName);
            nameBuilder.Append ("</color>");

            itemNameTxt.text = nameBuilder.ToString ();
        } else {
            itemNameTxt.text = template.baseName;
        }

        itemDescription.text = statBuilder.ToString ();

        itemIcon.sprite = template.GetItemIconAtGrade (grade);
        this.data = data;
        buttonUse.SetActive (true);
    }

    /// <summary>
    /// For data that is not equipment nothing happens, and the popup stays open. For equipment, the
    /// popup closes whether or not the replace succeeds. The reload and save run only when it
    /// succeeds.
    /// </summary>
    public void Use () {
        if (data is ItemEquipmentData) {
            ItemEquipmentData equipmentData = data as ItemEquipmentData;
            if (GameSystem.gameData.Inventory.ReplaceEquipItem (equipmentData)) {
                UISystem.GetPanel<PanelInventory> ().ReloadInventory ();
                GameSystem.gameData.Save ();
            }
            Close ();
        }
    }

    public void Sell () {
        // The popup closes before the sale, while the data and itemPrice fields still hold the
        // loaded item. Gold is added only if the removal succeeds.
        Close ();
        if (GameSystem.gameData.Inventory.RemoveInventoryItem (data)) {
            GameSystem.gameData.gold += itemPrice;
            UISystem.GetPanel<PanelInventory> ().ReloadInventory ();
            GameSystem.gameData.Save ();

            // The event value is the sale price, and the label joins the template id to fixed
            // text.
            ThirdPartySystem.Get<GoogleAnalytics> ()
                .LogEvent ("Trading", "Selling item", "Selling item id" + data.TemplateId, itemPrice);

        }
    }
}
