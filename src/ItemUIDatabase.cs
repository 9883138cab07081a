using UnityEngine;

/// <summary>
/// Rarities indexed by extra option count, and grade backgrounds indexed by grade 0 to 7.
/// </summary>
public class ItemUIDatabase : MonoBehaviour {
    [SerializeField] private ItemRarityInfo[] rarities;
    [SerializeField] private Sprite[] gradeIcons;

    public ItemRarityInfo GetRarity(int extraOptionCount) {
        return rarities[extraOptionCount];
    }

    public Sprite GetGradeIcon(int grade) {
        return gradeIcons[grade];
    }
}
