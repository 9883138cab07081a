/*
 * Holds one unit's identity, art and combat stats as serialized fields, so Unity can fill them in
 * from the inspector. The stats are protected and exposed only through read-only properties.
 * Outside code can therefore read them but not change them, while subclasses such as MonsterData
 * can set them. By contrast, id, unitName, level, sprite and icon are public fields that any code
 * can overwrite. CopyDataFrom is the only method here that rewrites the stats, taking them from
 * another unit.
 */
using UnityEngine;

/// <summary>
/// Stats shared by heroes, monsters and the units in combat. Percent and chance stats are per mille.
/// </summary>
[System.Serializable]
public class UnitData : IUnitData {
    public int id;
    public string unitName;
    public int level;
    public Sprite sprite;
    public Sprite icon;

    [SerializeField] protected int minDamage;
    [SerializeField] protected int maxDamage;
    [SerializeField] protected int attackRating;
    [SerializeField] protected int hp;
    [SerializeField] protected int evasion;
    [SerializeField] protected int defense;
    [SerializeField] protected int criticalChance;
    [SerializeField] protected int attackSpeed;
    [SerializeField] protected int doubleturnChance;
    [SerializeField] protected int damageReducePoint;
    [SerializeField] protected int damageReflectPoint;
    [SerializeField] protected int damageReflectPercent;
    [SerializeField] protected int blockChance;
    [SerializeField] protected int blockEffectChance;
    [SerializeField] protected int lifeStealPercent;
    [SerializeField] protected int hpRecoveryPoint;
    [SerializeField] protected int hpRecoveryPercent;

    [SerializeField] protected float strength;
    [SerializeField] protected float agility;
    [SerializeField] protected float vitality;
    [SerializeField] protected float endurance;

    /// <summary>
    /// Id is the value MonsterDatabase.GetMonster compares against when it searches for a monster.
    /// </summary>
    public int Id { get { return id; } }
    public string Name { get { return unitName; } }

    public int MinDamage { get { return minDamage; } }
    public int MaxDamage { get { return maxDamage; } }
    public int AttackSpeed { get { return attackSpeed; } }
    public int AttackRating { get { return attackRating; } }
    public int Hp { get { return hp; } }
    public int Evasion { get { return evasion; } }
    public int Defense { get { return defense; } }
    public int CriticalChance { get { return criticalChance; } }
    public int DoubleTurnChance { get { return doubleturnChance; } }
    public int DamageReflectPoint { get { return damageReflectPoint; } }
    public int DamageReflectPercent { get { return damageReflectPercent; } }
    public int DamageReducePoint { get { return damageReducePoint; } }
    public int BlockChance { get { return blockChance; } }
    public int BlockEffectChance { get { return blockEffectChance; } }
    public int LifeStealPercent { get { return lifeStealPercent; } }
    public int HpRecoveryPoint { get { return hpRecoveryPoint; } }
    public int HpRecoveryPercent { get { return hpRecoveryPercent; } }

    /// <summary>
    /// Each Total property returns its stored field unchanged; nothing in this class adds bonuses
    /// or sums anything into it.
    /// </summary>
    public float TotalStrength { get { return strength; } }
    public float TotalAgility { get { return agility; } }
    public float TotalVitality { get { return vitality; } }
    public float TotalEndurance { get { return endurance; } }

    /// <summary>
    /// Copies every field that UnitData declares over this unit's values, including the protected
    /// stats, which the code can read on another instance because it is the same class. Afterwards
    /// sprite and icon refer to the same Sprite objects as the source. Fields declared by a
    /// subclass are not touched, so if this unit is a MonsterData, its exp, treasureId, gold and
    /// gem keep their old values. A null unit throws a NullReferenceException at the first read.
    /// </summary>
    public void CopyDataFrom(UnitData unit) {
        id = unit.id;
        unitName = unit.unitName;
        level = unit.level;
        sprite = unit.sprite;
        icon = unit.icon;

        minDamage = unit.minDamage;
        maxDamage = unit.maxDamage;
        attackRating = unit.attackRating;
        hp = unit.hp;
        evasion = unit.evasion;
        defense = unit.defense;
        criticalChance = unit.criticalChance;
        attackSpeed = unit.attackSpeed;
        doubleturnChance = unit.doubleturnChance;
        damageReducePoint = unit.damageReducePoint;
        damageReflectPoint = unit.damageReflectPoint;
        damageReflectPercent = unit.damageReflectPercent;
        blockChance = unit.blockChance;
        blockEffectChance = unit.blockEffectChance;
        lifeStealPercent = unit.lifeStealPercent;
        hpRecoveryPoint = unit.hpRecoveryPoint;
        hpRecoveryPercent = unit.hpRecoveryPercent;

        strength = unit.strength;
        agility = unit.agility;
        vitality = unit.vitality;
        endurance = unit.endurance;
    }
}
