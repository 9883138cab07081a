/*
 * Hero stats built on UnitData, with extra rates for experience, gold and luck. A hero can copy
 * another hero's values, be raised in place by the bonuses an inventory reports, or be assembled
 * field by field through the nested fluent Builder, which HeroDatabase uses when it parses text
 * rows. AddItemBonus changes the fields themselves, so its result depends on what the hero held
 * before the call.
 */
using UnityEngine;

[System.Serializable]
public class HeroData : UnitData {
    [SerializeField] protected int expRate;
    [SerializeField] protected int goldRate;
    [SerializeField] protected int luckRate;

    public int ExpRate { get { return expRate; } }
    public int GoldRate { get { return goldRate; } }
    public int LuckRate { get { return luckRate; } }

    /// <summary>
    /// Copies the UnitData fields through the base method, then the three hero-only rates; reading
    /// hero's fields means the source must not be null.
    /// </summary>
    public void CopyDataFrom(HeroData hero) {
        base.CopyDataFrom(hero);
        this.expRate = hero.expRate;
        this.goldRate = hero.goldRate;
        this.luckRate = hero.luckRate;
    }

    /// <summary>
    /// Nothing is reset here, so each call stacks another round of bonuses onto the current values.
    /// </summary>
    public void AddItemBonus(GameInventory inventory)
    {
        // Percent stats are in tenths of a percent: the stat times the current value is divided by
        // 1000 and truncated toward zero. Example: ENHANCED_DAMAGE_PERCENT 150 and a MinDamage of
        // 20 give 150 * 20 / 1000 = 3, so minDamage becomes 23.
        minDamage += (int)(inventory.GetStat(ItemStat.ENHANCED_DAMAGE_PERCENT) * MinDamage *1f / 1000);
        maxDamage += (int)(inventory.GetStat(ItemStat.ENHANCED_DAMAGE_PERCENT) * MaxDamage * 1f / 1000);
        attackRating += (int)(inventory.GetStat(ItemStat.ATTACK_RATING_PERCENT) * AttackRating * 1f / 1000);
        hp += (int)(inventory.GetStat(ItemStat.HITPOINT_PERCENT) * Hp * 1f / 1000);
        evasion += (int)( inventory.GetStat(ItemStat.EVASION_PERCENT) * Evasion * 1f / 1000);
        defense += (int)(inventory.GetStat(ItemStat.DEFENSE_PERCENT)* Defense * 1f / 1000);
        criticalChance += (int)(inventory.GetStat(ItemStat.CRITICAL_RATE_PERCENT) * CriticalChance * 1f / 1000);
        attackSpeed += (int)(inventory.GetStat(ItemStat.ATTACK_SPEED_PERCENT) * AttackSpeed * 1f / 1000);

        // Flat point bonuses are added only after every percent step, so they are not scaled by
        // those percents; swapping the two blocks would change the results.
        this.maxDamage += inventory.GetStat(ItemStat.MAX_DAMAGE_POINT);
        this.minDamage += inventory.GetStat(ItemStat.MIN_DAMAGE_POINT);
        this.attackRating += inventory.GetStat(ItemStat.ATTACK_RATING_POINT);
        this.hp += inventory.GetStat(ItemStat.HITPOINT_POINT);
        this.evasion += inventory.GetStat(ItemStat.EVASION_POINT);
        this.defense += inventory.GetStat(ItemStat.DEFENSE_POINT);
        this.criticalChance += inventory.GetStat(ItemStat.CRITICAL_RATE_POINT);
        this.attackSpeed += inventory.GetStat(ItemStat.ATTACK_SPEED_POINT);
        // These stats have no percent step and take the inventory value as it is.
        this.doubleturnChance += inventory.GetStat(ItemStat.DOUBLE_TURN_PERCENT);
        this.damageReducePoint += inventory.GetStat(ItemStat.REDUCE_DAMAGE_POINT);
        this.damageReflectPoint += inventory.GetStat(ItemStat.DAMAGE_REFLECT_POINT);
        this.damageReflectPercent += inventory.GetStat(ItemStat.DAMAGE_REFLECT_PERCENT);
        this.blockChance += inventory.GetStat(ItemStat.BLOCK_DAMAGE_CHANCE);
        this.blockEffectChance += inventory.GetStat(ItemStat.BLOCK_EFFECT_CHANCE);
        this.lifeStealPercent += inventory.GetStat(ItemStat.LIFE_STEAL);
        this.hpRecoveryPoint += inventory.GetStat(ItemStat.HP_RECOVERY_POINT);
        this.hpRecoveryPercent += inventory.GetStat(ItemStat.HP_RECOVERY_PERCENT);
    }

    /// <summary>
    /// Build must be called first, because it creates the HeroData that every setter writes into; a
    /// setter called before it throws. Calling Build again starts a fresh hero, so one builder can
    /// produce many, and GetUnit returns the current one.
    /// </summary>
    public class Builder {
        protected HeroData unit;

        public Builder Build() {
            unit = new HeroData();
            return this;
        }

        public Builder SetId(int id) {
            unit.id = id;
            return this;
        }

        public Builder SetMinDamage(int minDamage) {
            unit.minDamage = minDamage;
            return this;
        }

        public Builder SetMaxDamage(int maxDamage) {
            unit.maxDamage = maxDamage;
            return this;
        }

        public Builder SetAttackRating(int attackRating) {
            unit.attackRating = attackRating;
            return this;
        }

        public Builder SetHP(int hp) {
            unit.hp = hp;
            return this;
        }

        public Builder SetEvasion(int evasion) {
            unit.evasion = evasion;
            return this;
        }

        public Builder SetDefense(int defense) {
            unit.defense = defense;
            return this;
        }

        public Builder SetCriticalChance(int criticalChance) {
            unit.criticalChance = criticalChance;
            return this;
        }

        public Builder SetDoubleTurnChance(int doubleTurnChance) {
            unit.doubleturnChance = doubleTurnChance;
            return this;
        }

        public Builder SetDamageReflectPoint(int damageReflectPoint) {
            unit.damageReflectPoint = damageReflectPoint;
            return this;
        }

        public Builder SetDamageReflectPercent(int damageReflectPercent) {
            unit.damageReflectPercent = damageReflectPercent;
            return this;
        }

        public Builder SetBlockChance(int blockChance) {
            unit.blockChance = blockChance;
            return this;
        }

        public Builder SetBlockEffectChance(int blockEffectChance) {
            unit.blockEffectChance = blockEffectChance;
            return this;
        }

        public Builder SetLifeStealPercent(int lifeStealPercent) {
            unit.lifeStealPercent = lifeStealPercent;
            return this;
        }

        public Builder SetHPRecoveryPoint(int hpRecoveryPoint) {
            unit.hpRecoveryPoint = hpRecoveryPoint;
            return this;
        }

        public Builder SetHPRecoveryPercent(int hpRecoveryPercent) {
            unit.hpRecoveryPercent = hpRecoveryPercent;
            return this;
        }

        public Builder SetDamageReducePoint(int damageReducePoint) {
            unit.damageReducePoint = damageReducePoint;
            return this;
        }

        public Builder SetName(string name) {
            unit.unitName = name;
            return this;
        }

        public Builder SetGoldRate(int goldRate) {
            unit.goldRate = goldRate;
            return this;
        }

        public Builder SetExpRate(int expRate) {
            unit.expRate = expRate;
            return this;
        }

        public Builder SetLuckRate(int luckRate) {
            unit.luckRate = luckRate;
            return this;
        }

        public Builder SetAttackSpeed(int attackSpeed) {
            unit.attackSpeed = attackSpeed;
            return this;
        }

        public HeroData GetUnit() {
            return unit;
        }
    }
}
