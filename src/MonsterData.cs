using UnityEngine;

/// <summary>
/// A monster's stats with what it gives when beaten: exp, gold, gems and the chests it may drop.
/// </summary>
[System.Serializable]
public class MonsterData : UnitData {
    public int exp;
    public int[] treasureId;
    [SerializeField] protected int gold;
    [SerializeField] protected int gem;

    public int Gold { get { return gold; } }
    public int Gem { get { return gem; } }
}
