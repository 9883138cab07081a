using UnityEngine;

/// <summary>
/// Item types by typeId.
/// </summary>
public class ItemTypeDatabase : MonoBehaviour {
    [SerializeField] private ItemType[] types;

    /// <summary>
    /// Returns the first type with this id, or null.
    /// </summary>
    public ItemType GetType(int typeId) {
        foreach (ItemType type in types) {
            if (type.typeId == typeId) {
                return type;
            }
        }
        return null;
    }
}
