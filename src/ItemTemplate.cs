using UnityEngine;

/// <summary>
/// What every item of one kind shares: its type, name, prices, stack size, base stats and icons.
/// </summary>
[System.Serializable]
public class ItemTemplate {
    public int templateId;
    public int typeId;
    public string baseName;
    [TextArea] public string description;
    public int basePrice;
    public int goldPerLevel;
    public int maxQuantity;
    public TemplateStat[] baseStats;
    /// <summary>
    /// One icon per grade, 0 to 7.
    /// </summary>
    public Sprite[] icons;

    public Sprite GetItemIconAtGrade(int grade) {
        return icons[grade];
    }
}
