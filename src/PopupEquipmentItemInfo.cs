/*
 * Detail popup for an equipped item. Init creates two reusable StringBuilders, so it must run
 * before either LoadItem overload. LoadItem looks up the item's template, type, stat and rarity
 * data from the ItemDatabase and fills every text and image. The equipment overload also stores
 * the item so that Unload can unequip it, close the popup, refresh the equipment panel and save.
 * Show scrolls the description back to the top each time the popup opens.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class PopupEquipmentItemInfo : sPopup {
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

    [SerializeField]
    private ScrollRect scrollRect;

    /// <summary>
    /// Both builders stay null until Init runs and are reused for every item. Setting Length to
    /// zero at the start of LoadItem empties them.
    /// </summary>
    private StringBuilder statBuilder;
    private StringBuilder nameBuilder;

    /// <summary>
    /// Only the ItemEquipmentData overload of LoadItem sets this field. Unload passes it to the
    /// inventory.
    /// </summary>
    private ItemEquipmentData data;

    public override void Init () {
        base.Init ();
        statBuilder = new StringBuilder ();
        nameBuilder = new StringBuilder ();
    }

    public override void Show () {
        base.Show ();
        // A normalized vertical position of 1 is the top of the scroll content, so a long
        // description always starts at its first line.
        scrollRect.verticalNormalizedPosition = 1f;
    }

    public void LoadItem (ItemEquipmentData data) {
        // Both builders are emptied first, so no text from the previously shown item carries over.
        statBuilder.Length = 0;
        nameBuilder.Length = 0;

        ItemDatabase database = DatabaseSystem.Get<ItemDatabase> ();
        ItemTemplate template = database.templateDatabase.GetTemplate (data.TemplateId);
        ItemType type = database.typeDatabase.GetType (template.typeId);
        ItemStatDatabase statDatabase = database.statDatabase;
        // Rarity is picked by the item's count of extra options, not by its grade.
        ItemRarityInfo rarity = database.itemUIDatabase.GetRarity (data.extraOptionCount);

        int level = data.ILevel;
        int grade = data.IGrade;

        itemLevelTxt.text = string.Format ("+{0}", level);
        itemGradeTxt.text = string.Format ("Grade: <color=green>{0}</color>", grade);

        itemRarityTxt.text = string.Format ("Rarity: <color={0}>{1}</color>", rarity.rarityHexColor, rarity.rarityName);
        itemTypeText.text = type.name;
        itemGradeIcon.sprite = rarity.border;
        itemPropertyBG.sprite = database.itemUIDatabase.GetGradeIcon (grade);
        // One grade is worth ten levels in the price. For example, basePrice 100, goldPerLevel 5,
        // level 3 and grade 2 give 100 + (3 + 10) * 5 = 165.
        int price = template.basePrice + (data.ILevel + (data.IGrade - 1) * 10) * template.goldPerLevel;
        itemPriceText.text = price.ToString ();

        ItemStatInfo statInfo;

        if (!string.IsNullOrEmpty (template.description)) {
            statBuilder.AppendLine (template.description);
        }
        statBuilder.AppendLine ("Information: ");
        statBuilder.AppendLine ();

        // The rarity colour tag is opened here but is only closed and shown in the extra-property
        // branch. Without extra properties, the plain base name is used and the builder is left
        // unused.
        nameBuilder.Append (string.Format ("<color={0}>", rarity.rarityHexColor));
        string statDescription;
        // Base stats are listed first in grey, with one line per property, using the stat's own
        // description of the value.
        foreach (var prop in data.basePs) {
            statInfo = statDatabase.GetStat (prop.propertyId);
            statDescription = statInfo.GetPropertyDescription (prop.value);

            statBuilder.AppendLine (string.Format ("<color=#565656>{0}</color>", statDescription));
        }
        // Extra stats follow the base stats in blue. A second pass over the same properties then
        // builds the name prefix from their affixes.
        if (data.hasExtraProperty ()) {
            foreach (var prop in data.extraPs) {
                statInfo = statDatabase.GetStat (prop.propertyId);
                Debug.Log (prop.propertyId);
                statDescription = statInfo.GetPropertyDescription (prop.value);

                statBuilder.AppendLine (string.Format ("<color=#003399>{0}</color>", statDescription));
            }
            foreach (var prop in data.extraPs) {
                statInfo = statDatabase.GetStat (prop.propertyId);

                // An affix is added only when it is non-empty, and each is followed by a space.
                // Two affixes give "<color=…>AffixA AffixB BaseName</color>".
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
    }

    /// <summary>
    /// Lighter overload for any ItemData. Grade and level come from the single ILevel value: ILevel
    /// 23 gives grade 23 / 10 + 1 = 3 and level 23 % 10 = 3. It sets no rarity, type, price or
    /// border, and it leaves the stored data field unchanged.
    /// </summary>
    public void LoadItem (ItemData data) {
        statBuilder.Length = 0;

        ItemDatabase database = DatabaseSystem.Get<ItemDatabase> ();
        ItemTemplate template = database.templateDatabase.GetTemplate (data.TemplateId);
        ItemStatDatabase statDatabase = database.statDatabase;
        itemNameTxt.text = template.baseName;

        int level = data.ILevel;
        int grade = level / 10 + 1;
        level %= 10;

        itemLevelTxt.text = string.Format ("+{0}", level);
        itemGradeTxt.text = string.Format ("Grade: <color=green>{0}</color>", grade);

        ItemStatInfo statInfo;

        // Only equipment data carries extra properties here. For other item data the description
        // ends up empty.
        if (data is ItemEquipmentData) {
            ItemEquipmentData equipmentData = data as ItemEquipmentData;
            foreach (var prop in equipmentData.extraPs) {
                statInfo = statDatabase.GetStat (prop.propertyId);
                // Each stat's statFormat is used directly as the format string for the raw
                // property value.
                statBuilder.AppendLine (string.Format (statInfo.statFormat, prop.value));
            }
        }
        itemDescription.text = statBuilder.ToString ();
        itemIcon.sprite = template.GetItemIconAtGrade (grade);
    }

    /// <summary>
    /// The item is unequipped first, then the popup closes through the back-button path. The
    /// equipment panel is refreshed to show the change, and the game data is saved last.
    /// </summary>
    public void Unload () {
        GameSystem.gameData.Inventory.Unload (data);
        OnPhysicBackButtonDown ();
        UISystem.GetPanel<PanelEquipment> ().Refresh ();
        GameSystem.gameData.Save ();

    }
}
