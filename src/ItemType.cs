/// <summary>
/// An item type: equipment slots 1 to 7, or a stackable kind such as materials.
/// </summary>
[System.Serializable]
public class ItemType {
    public int typeId;
    public string name;
    public bool stackable;
}
