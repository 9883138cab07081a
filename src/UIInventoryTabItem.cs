/*
 * Inventory tab that lists equipment. Every open or reload clears the factory's views and creates
 * one per item in the inventory's equipItems, under the tab's first child.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIInventoryTabItem : sTab, InventoryReload
{
    [SerializeField]
    private ItemEquipmentUIFactory factory;

    public void Reload()
    {
        factory.ClearAll();
        Transform parentTransform = transform.GetChild(0);
        List<ItemEquipmentData> items = GameSystem.gameData.Inventory.equipItems;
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
