/*
 * Stackable item holding a quantity capped by its template's maxQuantity.
 */
using UnityEngine;


[System.Serializable]
public class ItemStackableData : ItemData {
    public int quantity;

    public ItemStackableData (int templateId, int ilevel, int quantity) {
        this.templateId = templateId;
        this.ilevel = ilevel;
        this.quantity = quantity;
    }

    public int AddQuantity(int quantity) {
        // Needs DatabaseSystem started and a template for this id.
        ItemTemplate template = DatabaseSystem.Get<ItemDatabase>().templateDatabase.GetTemplate(templateId);

        this.quantity += quantity;
        // Overflow is returned, not kept: max 99, quantity 90, adding 20 stores 99 and returns 11.
        int remainQuantity = this.quantity > template.maxQuantity ? this.quantity - template.maxQuantity : 0;
        this.quantity = this.quantity > template.maxQuantity ? template.maxQuantity : this.quantity;

        return remainQuantity;
    }

}
