/*
 * A unit's live combat state built on UnitData: the inherited fields hold the current stats and
 * hp, while original keeps the values to reset from. Heroes get a private copy that absorbs item
 * bonuses; for monsters, original points at the database entry itself. The combat routine then
 * calls the speed, hit, double-turn, attack, damage and regen methods against another element.
 */
using UnityEngine;

[System.Serializable]
public class UnitCombatElement : UnitData
{
    /// <summary>
    /// For heroes this is a new HeroData; for monsters it is the MonsterData that was passed in,
    /// not a copy.
    /// </summary>
    private UnitData original;

    public Animator animator;

    public CombatHP hpBar;

    public SpriteRenderer unitSr;

    public UnitData GetOriginalData()
    {
        return original;
    }

    public void LoadHeroData(HeroData heroData, int level)
    {
        // Writes the level onto the passed HeroData before copying it.
        heroData.level = level;
        original = new HeroData();
        ((HeroData)original).CopyDataFrom(heroData);

        unitSr.sprite = heroData.sprite;
        CopyDataFrom(heroData);
    }

    /// <summary>
    /// Only heroes take item bonuses: the bonus is added to original, and the live stats are then
    /// copied from it.
    /// </summary>
    public void AddItemBonus(GameInventory inventory)
    {
        if (original is HeroData)
        {
            (original as HeroData).AddItemBonus(inventory);
            CopyDataFrom(original);
        }
    }

    /// <summary>
    /// Copies the current stats, including item bonuses, back into original so that Reset restores
    /// them.
    /// </summary>
    public void ReOriginHeroData()
    {
        original.CopyDataFrom(this);
    }

    public void LoadMonsterData(MonsterData monsterData, float factor)
    {
        level = monsterData.level;
        original = monsterData;
        unitSr.sprite = original.sprite;
        CopyDataFrom(monsterData);
        Load();
    }

    /// <summary>
    /// Sets current hp to the Hp stat and refills the bar. LoadMonsterData calls it; for heroes it
    /// has to be called separately.
    /// </summary>
    public void Load()
    {
        hp = Hp;
        hpBar.Load(hp);
    }

    public void Reset()
    {
        CopyDataFrom(original);
        Load();
    }

    /// <summary>
    /// Ties count as quicker, so the unit this is called on wins at equal speed.
    /// </summary>
    public bool isQuickerThan(UnitCombatElement unit)
    {
        return AttackSpeed >= unit.AttackSpeed;
    }

    public bool isAttackHit(UnitCombatElement unit)
    {
        return Utils.Calculator.IsAttackHit(level, AttackRating, unit.level, unit.Evasion);
    }

    public bool canTakeDoubleTurn()
    {
        return Utils.Calculator.canTakeDoubleTurn(DoubleTurnChance);
    }

    /// <summary>
    /// Rolls damage in [MinDamage, MaxDamage], adding 1 because integer Random.Range excludes the
    /// upper bound. It then applies the critical multiplier, reduces the result by defense and
    /// subtracts the flat DamageReducePoint; anything at or below 0 becomes -1. reduceDamage is the
    /// amount the flat reduction removed: 30 against 8 points gives damage 22 and reduceDamage 8,
    /// while 5 against 8 gives damage -1 and reduceDamage 5.
    /// </summary>
    public void ProcessAttack(UnitCombatElement unit, out int damage, out bool isCritical, out int reduceDamage)
    {
        damage = Random.Range(MinDamage, MaxDamage + 1);
        isCritical = false;
        if (Utils.Calculator.IsCriticalHit(CriticalChance))
        {
            damage = (int)(damage * Utils.Const.CRITICAL_MULTIPLE);

            isCritical = true;
        }

        damage = Utils.Calculator.CalculateDamage(damage, unit.Defense);
        reduceDamage = damage;
        damage = damage - unit.DamageReducePoint;
        damage = damage <= 0 ? -1 : damage;
        reduceDamage = reduceDamage - (damage < 0 ? 0 : damage);
    }

    /// <summary>
    /// hp has no lower bound here; isDead treats any value at or below 0 as dead.
    /// </summary>
    public void TakeDamage(int damage)
    {
        hp -= damage;
        hpBar.UpdateValue(hp);
    }

    public bool isDead
    {
        get
        {
            return hp <= 0;
        }
    }

    /// <summary>
    /// Heals hpRecoveryPercent per mille of the original Hp plus HpRecoveryPoint, capped at the
    /// missing hp, and returns the amount healed. Example: 50 per mille of 400 plus 5 gives 25.
    /// With 10 hp missing it heals 10, and at full hp it returns 0 without touching the bar.
    /// </summary>
    public int Regen()
    {
        int recovery = (int)((hpRecoveryPercent * original.Hp) * 1.0f / 1000 + HpRecoveryPoint);
        if (original.Hp - hp >= recovery)
        {
            hp += recovery;
            hpBar.UpdateValue(hp);

            return recovery;
        }
        else
        {
            recovery = original.Hp - hp;
            if (recovery != 0)
            {
                hp = original.Hp;
                hpBar.UpdateValue(hp);
            }

            return recovery;
        }
    }
}
