/*
 * Serializable pair of an ItemStat id and its value; a value type.
 */
using UnityEngine;


[System.Serializable]
public struct ItemPropertyValue {
    public int propertyId;
    public int value;

    public ItemPropertyValue (int propertyId, int value) {
        this.propertyId = propertyId;
        this.value = value;
    }
}
