using UnityEngine;

public class ItemEquipmentUIFactory : Factory<ItemEquipmentUI>
{
}
