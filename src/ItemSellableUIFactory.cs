using UnityEngine;

public class ItemSellableUIFactory : Factory<ItemSellableUI>
{
}
