/*
 * Inspector-filled lists of items for sale and discounted items; no logic here.
 */
using UnityEngine;


[System.Serializable]
public class SellableItemInfo {
    public int itemId;
    public int quantity;
    public int discountRate;
    public bool sellGem;
}

public class ItemShopDatabase : MonoBehaviour {
    public SellableItemInfo[] sellItems;
    public SellableItemInfo[] discountItems;
}
