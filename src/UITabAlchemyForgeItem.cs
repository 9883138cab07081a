/*
 * Forge screen for equipment. Open lists every item in the inventory's equipment list as an icon,
 * and SelectItem shows one item's stats, its next level or grade, and the materials and gold
 * needed. Each grade spans ten levels: an item whose level is not a multiple of ten can be
 * enhanced, and one at a multiple of ten can be upgraded to the next grade while its grade is
 * below 7. The button handlers spend materials and gold, change the item through the item
 * generator, save, log to analytics and redraw through RefreshItem. Init must run first, because
 * it creates the text builder and wires the buttons.
 */
using static HelperSystem;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dùng để hiển thị nâng cấp và cường hóa các trang bị.
/// </summary>
public class UITabAlchemyForgeItem : sTab
{
    [SerializeField]
    private Text itemInfoText;

    [SerializeField]
    private Text alchemyCost;

    //các dữ lệu liên quan đến requirement của item khi bạn tiến hành cường hóa và nâng cấp
    [SerializeField]
    private ItemRequirementIconUI[] itemRequirementUIs;

    private StringBuilder textBuilder;

    [SerializeField]
    private Button upgradeButton;

    [SerializeField]
    private Button enhanceButton;

    [SerializeField]
    private ItemAlchemyIconUIFactory factory;

    [SerializeField]
    private GameObject infoObj;

    /// <summary>
    /// The item currently shown; set by Load and read by both button handlers and RefreshItem.
    /// </summary>
    private ItemEquipmentData item;
    /// <summary>
    /// The icon currently highlighted; it is null until the first SelectItem, and RefreshItem needs
    /// it set.
    /// </summary>
    private ItemAlchemyIconUI selectedUI;

    public override void Init()
    {
        base.Init();
        textBuilder = new StringBuilder();
        // Listeners are added on every Init call, so a second Init would make each click run its
        // handler twice.
        upgradeButton.onClick.AddListener(ButtonUpgrade);
        enhanceButton.onClick.AddListener(ButtonEnhance);
        factory.Init();
    }

    public override void Open()
    {
        base.Open();
        // The info panel and both buttons stay hidden until an icon is selected, since no item is
        // loaded yet.
        infoObj.SetActive(false);
        upgradeButton.gameObject.SetActive(false);
        enhanceButton.gameObject.SetActive(false);
        factory.ClearAll();
        List<ItemEquipmentData> items = GameSystem.gameData.Inventory.equipItems;

        ItemAlchemyIconUI ui;

        for (int i = 0; i < items.Count; i++)
        {
            ui = factory.GetInstance();
            ui.SetCallback(this);
            ui.LoadItem(items[i]);
        }
    }


    //load thông tin của item
    private void Load(ItemEquipmentData item)
    {
        infoObj.SetActive(true);
        this.item = item;

        ItemDatabase database = DatabaseSystem.Get<ItemDatabase>();
        ItemTemplate template = database.templateDatabase.GetTemplate(item.TemplateId);
        ItemStatDatabase statDatabase = database.statDatabase;

        textBuilder.Length = 0;
        ItemStatInfo info;

        // Extra properties are written first, as affixes in front of the base name; stats with an
        // empty name are skipped.
        if (item.hasExtraProperty())
        {
            foreach (ItemPropertyValue property in item.extraPs)
            {
                info = statDatabase.GetStat(property.propertyId);
                if (!string.IsNullOrEmpty(info.statName))
                {
                    textBuilder.Append(info.GetAffixes(property.value)).Append(" ");
                }
            }
        }

        textBuilder.AppendLine(template.baseName);
        // Combined level across grades: grade 2, level 3 gives (2-1)*10+3 = 13; it sets the
        // enhance cost.
        int iLevel = (item.IGrade - 1) * 10 + item.ILevel;
        // A level that is not a multiple of ten previews the next level; at a multiple of ten, the
        // preview shows the level going back to 1 and the grade rising by one.
        if (item.ILevel % 10 != 0)
        {
            textBuilder.AppendLine(string.Format("Level : <color=green>{0}</color> -> <color=green>{1}</color>", item.ILevel, item.ILevel + 1));
            textBuilder.AppendLine(string.Format("Grade : <color=yellow>{0}</color>", item.IGrade));

        }
        else
        {
            textBuilder.AppendLine(string.Format("Level : <color=green>{0}</color> -> <color=red>{1}</color>", item.ILevel, 1));
            textBuilder.AppendLine(string.Format("Grade : <color=yellow>{0}</color> -> <color=green>{1}</color>", item.IGrade, item.IGrade + 1));
        }

        // Rarity is picked by the number of extra options, not by grade.
        ItemRarityInfo rInfo = database.itemUIDatabase.GetRarity(item.extraOptionCount);
        textBuilder.AppendLine(string.Format("<color={0}>{1}</color>", rInfo.rarityHexColor, rInfo.rarityName));

        textBuilder.AppendLine();

        TemplateStat tInfo;
        int value;
        for (int i = 0; i < item.basePs.Length; i++)
        {
            info = statDatabase.GetStat(item.basePs[i].propertyId);
            value = item.basePs[i].value;

            // Base stats are matched to the template's baseStats by index, so the template needs
            // at least as many entries as the item has base properties.
            tInfo = template.baseStats[i];

            // Shows the stat and the range it can reach after one more level: value 10 with
            // per-level 2..5 prints +12 to +15.
            textBuilder.AppendLine(string.Format("{0}->(<color=green>+{1}</color> - <color=green>+{2}</color>)", info.GetPropertyDescription(value), value + tInfo.minPerLevel, value + tInfo.maxPerLevel));
        }


        if (item.ILevel % 10 == 0)
        {
            // Below grade 7 the upgrade path opens; from grade 7, the item is reported as maxed.
            if (item.IGrade < 7)
            {
                textBuilder.AppendLine();
                textBuilder.AppendLine("Chance to get new extra option.");
                upgradeButton.gameObject.SetActive(true);
                enhanceButton.gameObject.SetActive(false);

                ItemUpgradeRequirement requirement = database.itemRequirementDatabase.GetItemUpgradeRequirement(template.typeId);
                LoadRequirement(requirement, item.IGrade);
            }
            else
            {
                textBuilder.AppendLine("Item is already at max level");
                // Nothing is left to pay for, so the previous item's buttons and costs go.
                upgradeButton.gameObject.SetActive(false);
                enhanceButton.gameObject.SetActive(false);
                foreach (ItemRequirementIconUI requirementUI in itemRequirementUIs)
                {
                    requirementUI.SetActive(false);
                }
                alchemyCost.text = string.Empty;
            }

        }
        else
        {
            upgradeButton.gameObject.SetActive(false);
            enhanceButton.gameObject.SetActive(true);

            ItemEnhanceRequirement requirement = database.itemRequirementDatabase.GetItemEnhanceRequirement(template.typeId);
            // Enhance costs use the combined level, while upgrade costs use the grade.
            LoadRequirement(requirement, iLevel);
        }


        itemInfoText.text = textBuilder.ToString();
    }

    private void LoadRequirement(ItemEnhanceRequirement requirement, int iLevel)
    {
        GameInventory inventory = GameSystem.gameData.Inventory;
        ItemEnhanceRequirement.Requirement[] requires = requirement.requirements;
        ItemDatabase database = DatabaseSystem.Get<ItemDatabase>();

        int index = 0;
        int id = 0;
        // Fills the slots in requirement order and hides the rest; requirements beyond the slot
        // count are not shown, though CheckRequirement still counts them.
        for (int i = 0; i < itemRequirementUIs.Length; i++)
        {
            if (index >= requires.Length)
            {
                itemRequirementUIs[i].SetActive(false);
            }
            else
            {
                itemRequirementUIs[i].SetActive(true);
                id = requires[index].stackableId;
                itemRequirementUIs[i].LoadRequireItem(database.templateDatabase.GetTemplate(id), inventory.GetCountOfMiscItemWithId(id), requires[index].GetRequireStack(iLevel));
                index++;
            }
        }

        // Sets only the enhance button; the upgrade overload sets its own button.
        if (CheckRequirement(requirement, iLevel))
        {
            enhanceButton.interactable = true;
        }
        else
        {
            enhanceButton.interactable = false;
        }

        alchemyCost.text = requirement.GetRequireGold(iLevel).ToString();
    }

    private void LoadRequirement(ItemUpgradeRequirement requirement, int iGrade)
    {
        GameInventory inventory = GameSystem.gameData.Inventory;
        // Upgrade requirements are looked up per grade, so each grade has its own material list
        // and gold cost.
        ItemUpgradeRequirement.Requirement require = requirement.GetRequirement(iGrade);
        ItemUpgradeRequirement.Requirement.ItemInfo[] requires = require.requires;
        ItemDatabase database = DatabaseSystem.Get<ItemDatabase>();

        int index = 0;
        int id = 0;
        for (int i = 0; i < itemRequirementUIs.Length; i++)
        {
            if (index >= requires.Length)
            {
                itemRequirementUIs[i].SetActive(false);
            }
            else
            {
                itemRequirementUIs[i].SetActive(true);
                id = requires[index].id;
                itemRequirementUIs[i].LoadRequireItem(database.templateDatabase.GetTemplate(id), inventory.GetCountOfMiscItemWithId(id), requires[index].stack);
                index++;
            }
        }

        if (CheckRequirement(require))
        {
            upgradeButton.interactable = true;
        }
        else
        {
            upgradeButton.interactable = false;
        }

        alchemyCost.text = require.goldCost.ToString();
    }

    //load vào select thông tin của item
    public void SelectItem(ItemAlchemyIconUI item)
    {
        // Unhighlights the previous icon first, so this path leaves only one icon highlighted.
        if (selectedUI != null)
        {
            selectedUI.UnSelect();
        }
        selectedUI = item;
        Load(item.Data);
        selectedUI.Select();
    }

    //update hiển thị của item liên quan đến giao diện của item khi thực hiện nâng cấp hay cường hóa
    public void RefreshItem()
    {
        // Redraws the icon from the changed item, then selects the same icon again, which reloads
        // the info panel; it needs an earlier SelectItem.
        selectedUI.LoadItem(item);
        SelectItem(selectedUI);
    }
    #region require

    public bool CheckRequirement(ItemUpgradeRequirement.Requirement info)
    {
        GameInventory inventory = GameSystem.gameData.Inventory;
        bool canUpgrade = true;

        // Fails on the first material short of its required stack, and also fails without enough
        // gold for this grade.
        for (int i = 0; i < info.requires.Length; i++)
        {
            if (inventory.GetCountOfMiscItemWithId(info.requires[i].id) < info.requires[i].stack)
            {
                canUpgrade = false;
                break;
            }
        }

        if (GameSystem.gameData.gold < info.goldCost)
        {
            canUpgrade = false;
        }

        return canUpgrade;
    }

    public bool CheckRequirement(ItemEnhanceRequirement info,int level)
    {
        // Enhancing is blocked once the combined level reaches 60: grade 7, level 1 gives 61, and
        // 61/10 = 6, so the button is disabled; grade 6, level 9 gives 59 and passes.
        if(level / 10 >=6)
        {
            return false;
        }

        GameInventory inventory = GameSystem.gameData.Inventory;
        bool canUpgrade = true;

        for (int i = 0; i < info.requirements.Length; i++)
        {
            if (inventory.GetCountOfMiscItemWithId(info.requirements[i].stackableId) < info.requirements[i].GetRequireStack(level))
            {
                canUpgrade = false;
                break;
            }
        }

        if (GameSystem.gameData.gold < info.GetRequireGold(level))
        {
            canUpgrade = false;
        }

        return canUpgrade;
    }


    #endregion

    public void ButtonEnhance()
    {
        // Computed from the item before it is enhanced, so the costs match what Load displayed.
        int iLevel = (item.IGrade - 1) * 10 + item.ILevel;
        GameInventory inventory = GameSystem.gameData.Inventory;
        ItemDatabase database = DatabaseSystem.Get<ItemDatabase>();
        ItemTemplate template = database.templateDatabase.GetTemplate(item.TemplateId);
        ItemEnhanceRequirement requirement = database.itemRequirementDatabase.GetItemEnhanceRequirement(template.typeId);

        // Requirements are not checked again here; this depends on LoadRequirement having disabled
        // the button when they are not met.
        for (int i=0;i<requirement.requirements.Length;i++)
        {
            inventory.RemoveMiscItem(requirement.requirements[i].stackableId, requirement.requirements[i].GetRequireStack(iLevel));
        }

        GameSystem.gameData.gold -= requirement.GetRequireGold(iLevel);

        // The item changes only after materials and gold are taken, and the game data is saved
        // right after.
        DatabaseSystem.Get<RewardDatabase>().ItemGenerator.EnhanceItem(item);
        GameSystem.gameData.Save();
        // The label names the new combined level and the value holds the old one: from 13, the
        // label ends in 14 and the value is 13.
        ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Alchemy", "Enhance Item", "Enhance Item Success to " + (iLevel + 1), iLevel);
        ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Alchemy", "Enhance Item Type", "Item Type " + template.typeId, iLevel);
        RefreshItem();
        
    }

    public void ButtonUpgrade()
    {
        GameInventory inventory = GameSystem.gameData.Inventory;
        ItemDatabase database = DatabaseSystem.Get<ItemDatabase>();
        ItemTemplate template = database.templateDatabase.GetTemplate(item.TemplateId);
        ItemUpgradeRequirement requirement = database.itemRequirementDatabase.GetItemUpgradeRequirement(template.typeId);
        // Uses the requirement for the item's current grade, the same one LoadRequirement
        // displayed.
        ItemUpgradeRequirement.Requirement re = requirement.GetRequirement(item.IGrade);

        foreach (ItemUpgradeRequirement.Requirement.ItemInfo info in re.requires)
        {
            inventory.RemoveMiscItem(info.id,info.stack);
        }

        GameSystem.gameData.gold -= re.goldCost;

        DatabaseSystem.Get<RewardDatabase>().ItemGenerator.UpgradeItem(item);
        GameSystem.gameData.Save();
        // Read after UpgradeItem has run, so IGrade here is whatever grade the item holds after
        // the upgrade.
        ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Alchemy", "Upgrade Item", "Upgrade Item Success to " + (item.IGrade + 1), item.IGrade);
        ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Alchemy", "Upgrade Item Type", "Item Type " + template.typeId, item.IGrade);
        RefreshItem();
    }
}
