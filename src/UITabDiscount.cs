/*
 * Declares a tab type that holds an item factory reference and adds no behaviour.
 */
using UnityEngine;

public class UITabDiscount : sTab
{
    [SerializeField]
    private ItemEquipmentUIFactory itemFactory;
}
