/*
 * Inventory tab that lists stackable items. Every open or reload clears the factory's views and
 * creates one per entry in the inventory's miscItems, under the tab's first child.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIInventoryTabMisc : sTab, InventoryReload
{
    [SerializeField]
    private ItemEquipmentUIFactory factory;

    public void Reload()
    {
        factory.ClearAll();
        Transform parentTransform = transform.GetChild(0);
        List<ItemStackableData> items = GameSystem.gameData.Inventory.miscItems;
        for (int k = 0; k < items.Count; k++)
        {
            ItemEquipmentUI itemUI = factory.GetInstance(parentTransform);
            itemUI.LoadItem(items[k]);
        }
    }

    public override void Open()
    {
        base.Open();
        Reload();
    }
}
