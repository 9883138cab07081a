using UnityEngine;

/// <summary>
/// How an item with a given number of extra options is named, coloured and framed.
/// </summary>
[System.Serializable]
public class ItemRarityInfo {
    public string rarityName;
    public string rarityHexColor;
    public Sprite border;
}
