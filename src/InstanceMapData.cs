using UnityEngine;

/// <summary>
/// One instance map: its art and the monsters fought in turn, each with a factor.
/// </summary>
[System.Serializable]
public class InstanceMapData {
    public int id;
    public string name;
    public Sprite background;
    public InstanceUnit[] instanceUnits;

    [System.Serializable]
    public class InstanceUnit {
        public int id;
        public float factor;
    }
}
