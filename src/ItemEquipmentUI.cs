/*
 * Renders an item slot for either equipment or a stackable item and opens the matching info popup
 * when clicked. Both LoadItem overloads fill the icon, background, border and caption, and store
 * the item in data. OpenPopupInfo then picks the popup from the serialized openMode and, in
 * inventory mode, from the runtime type of data.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemEquipmentUI : FactoryInstance
{
    [SerializeField]
    private Image backgroundImg;

    [SerializeField]
    private Image borderImg;

    [SerializeField]
    private Image itemImg;

    [SerializeField]
    private Text descriptionText;

    [SerializeField]
    private ItemUIOpenMode openMode;

    private ItemData data;

    public void LoadItem(ItemEquipmentData equipment)
    {
        // An equipment value that isNull reports as empty hides the slot instead of drawing it.
        if(!ItemEquipmentData.isNull(equipment))
        {
            gameObject.SetActive(true);

            ItemTemplate itemTemplate = DatabaseSystem.Get<ItemDatabase>().templateDatabase.GetTemplate(equipment.TemplateId);
            ItemUIDatabase database = DatabaseSystem.Get<ItemDatabase>().itemUIDatabase;

            int additionPropertyCount = equipment.extraOptionCount;
            ItemRarityInfo rarity = database.GetRarity(additionPropertyCount);

            itemImg.sprite = itemTemplate.GetItemIconAtGrade(equipment.IGrade);
            backgroundImg.sprite = database.GetGradeIcon(equipment.IGrade);
            borderImg.sprite = rarity.border;
            // The caption shows the upgrade level, so ILevel 7 gives "+7".
            descriptionText.text = string.Format("+{0}", equipment.ILevel);


            data = equipment;
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void LoadItem(ItemStackableData misc)
    {
        gameObject.SetActive(true);
        ItemTemplate itemTemplate = DatabaseSystem.Get<ItemDatabase>().templateDatabase.GetTemplate(misc.TemplateId);
        ItemUIDatabase database = DatabaseSystem.Get<ItemDatabase>().itemUIDatabase;

        // Stackable items always use rarity 0, grade icon 0 and the grade 1 item icon, so only the
        // template and the quantity vary between them.
        ItemRarityInfo rarity = database.GetRarity(0);
        int quantity = misc.quantity;

        itemImg.sprite = itemTemplate.GetItemIconAtGrade(1);
        backgroundImg.sprite = database.GetGradeIcon(0);
        borderImg.sprite = rarity.border;
        descriptionText.text = quantity.ToString();

        data = misc;
    }

    public void OpenPopupInfo()
    {
        switch (openMode)
        {
            case ItemUIOpenMode.Inventory:
                if (data is ItemStackableData)
                {
                    UISystem.ShowPopup<PopupInventoryItemInfo>().LoadItem(data as ItemStackableData);
                }
                else
                {
                    // Anything that is not stackable is cast to equipment; the as cast passes null
                    // if data is neither type.
                    UISystem.ShowPopup<PopupInventoryItemInfo>().LoadItem(data as ItemEquipmentData);
                }
                break;
            case ItemUIOpenMode.Equipment:
                // Equipment mode always opens the equipment popup, with no type check.
                UISystem.ShowPopup<PopupEquipmentItemInfo>().LoadItem(data as ItemEquipmentData);
                break;
        }
    }

    public override void ResetInstance()
    {
        transform.localScale = Vector3.one;
    }
}
