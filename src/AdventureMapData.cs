using UnityEngine;

/// <summary>
/// One adventure map: its art, the level range it covers and its monster ids in rising level order.
/// </summary>
[System.Serializable]
public class AdventureMapData {
    public string name;
    public Sprite miniImg;
    public Sprite background;
    public int minLevelRequire;
    public int maxLevelRequire;
    public int[] monsters;
}
