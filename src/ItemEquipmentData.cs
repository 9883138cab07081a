/*
 * Equipment item whose stats are arrays of property id and value pairs: a base array, an optional
 * extra array and one enchant entry. Lookups scan the arrays linearly and take the first match,
 * with 0 meaning absent. GetTotalProperties adds the base and extra values and backs every named
 * stat property, so each property read rescans the arrays. Items are created through the nested
 * Builder.
 */
using UnityEngine;


[System.Serializable]
public class ItemEquipmentData : ItemData {
    public ItemPropertyValue[] basePs;
    public ItemPropertyValue enchantP;
    public ItemPropertyValue[] extraPs;

    /// <summary>
    /// An item counts as empty when it is null or has no base properties, even if it carries
    /// extras.
    /// </summary>
    public static bool isNull(ItemEquipmentData data) {
        return data == null || data.basePs == null || data.basePs.Length == 0;
    }

    public bool hasExtraProperty() {
        return extraPs != null && extraPs.Length > 0;
    }

    public int extraOptionCount {
        get {
            if (extraPs == null) {
                return 0;
            }

            return extraPs.Length;
        }
    }

    /// <summary>
    /// Returns the first base value for the id, or 0 when none matches, so a stored 0 and an absent
    /// id look the same; basePs must not be null.
    /// </summary>
    public int GetBaseProperties(int id) {
        foreach (ItemPropertyValue baseP in basePs) {
            if (baseP.propertyId == id) {
                return baseP.value;
            }
        }

        return 0;
    }

    /// <summary>
    /// Unlike GetTotalProperties this does not check hasExtraProperty, so extraPs must be non-null
    /// before calling.
    /// </summary>
    public int GetExtraProperties(int id) {
        foreach(ItemPropertyValue extraP in extraPs) {
            if (extraP.propertyId == id) {
                return extraP.value;
            }
        }

        return 0;
    }

    /// <summary>
    /// Takes at most one matching entry from each array: base {2:100} with extras {2:50, 2:30}
    /// gives 150 for id 2.
    /// </summary>
    public int GetTotalProperties(int id) {
        int value = 0;
        foreach (ItemPropertyValue baseP in basePs) {
            if (baseP.propertyId == id) {
                value += baseP.value;
                break;
            }
        }

        // The guard lets items without extras skip this loop; basePs above must still be non-null.
        if (hasExtraProperty()) {
            foreach(ItemPropertyValue extraP in extraPs) {
                if (extraP.propertyId == id) {
                    value += extraP.value;
                    break;
                }
            }
        }

        return value;
    }

    /// <summary>
    /// Each getter recomputes its total through GetTotalProperties; nothing is cached.
    /// </summary>
    public int MaxDamagePoint { get { return GetTotalProperties(ItemStat.MAX_DAMAGE_POINT); } }
    public int MinDamagePoint { get { return GetTotalProperties(ItemStat.MIN_DAMAGE_POINT); } }
    public int EnhancedDamagePercent { get { return GetTotalProperties(ItemStat.ENHANCED_DAMAGE_PERCENT); } }
    public int AttackRatingPoint { get { return GetTotalProperties(ItemStat.ATTACK_RATING_POINT); } }
    public int AttackRatingPercent { get { return GetTotalProperties(ItemStat.ATTACK_RATING_PERCENT); } }
    public int HitpointPoint { get { return GetTotalProperties(ItemStat.HITPOINT_POINT); } }
    public int HitpointPercent { get { return GetTotalProperties(ItemStat.HITPOINT_PERCENT); } }
    public int EvasionPoint { get { return GetTotalProperties(ItemStat.EVASION_POINT); } }
    public int EvasionPercent { get { return GetTotalProperties(ItemStat.EVASION_PERCENT); } }
    public int DefensePoint { get { return GetTotalProperties(ItemStat.DEFENSE_POINT); } }
    public int DefensePercent { get { return GetTotalProperties(ItemStat.DEFENSE_PERCENT); } }
    public int CriticalRatePoint { get { return GetTotalProperties(ItemStat.CRITICAL_RATE_POINT); } }
    public int CriticalRatePercent { get { return GetTotalProperties(ItemStat.CRITICAL_RATE_PERCENT); } }
    public int AttackSpeedPoint { get { return GetTotalProperties(ItemStat.ATTACK_SPEED_POINT); } }
    public int AttackSpeedPercent { get { return GetTotalProperties(ItemStat.ATTACK_SPEED_PERCENT); } }
    public int DoubleTurnPercent { get { return GetTotalProperties(ItemStat.DOUBLE_TURN_PERCENT); } }
    public int BonusExpPercent { get { return GetTotalProperties(ItemStat.BONUS_EXP_PERCENT); } }
    public int BonusMagicFindPercent { get { return GetTotalProperties(ItemStat.BONUS_MAGIC_FIND_PERCENT); } }
    public int BonusGoldPercent { get { return GetTotalProperties(ItemStat.BONUS_GOLD_PERCENT); } }
    public int ReduceDamagePoint { get { return GetTotalProperties(ItemStat.REDUCE_DAMAGE_POINT); } }
    public int DamageReflectPoint { get { return GetTotalProperties(ItemStat.DAMAGE_REFLECT_POINT); } }
    public int DamageReflectPercent { get { return GetTotalProperties(ItemStat.DAMAGE_REFLECT_PERCENT); } }
    public int BlockDamageChance { get { return GetTotalProperties(ItemStat.BLOCK_DAMAGE_CHANCE); } }
    public int BlockEffectChance { get { return GetTotalProperties(ItemStat.BLOCK_EFFECT_CHANCE); } }
    public int LifeSteal { get { return GetTotalProperties(ItemStat.LIFE_STEAL); } }
    public int HpRecoveryPoint { get { return GetTotalProperties(ItemStat.HP_RECOVERY_POINT); } }
    public int HpRecoveryPercent { get { return GetTotalProperties(ItemStat.HP_RECOVERY_PERCENT); } }

    /// <summary>
    /// CreateItem must run before any setter, since it allocates the item they write into; Build
    /// returns that same instance, so setter calls made afterwards still change it.
    /// </summary>
    public class Builder {
        private ItemEquipmentData item;

        public Builder SetTemplateId(int templateId) {
            item.templateId = templateId;
            return this;
        }

        public Builder SetItemLevel(int iLevel) {
            item.ilevel = iLevel;
            return this;
        }

        public Builder SetItemGrade(int iGrade) {
            item.iGrade = iGrade;
            return this;
        }

        public Builder SetBaseProperties(ItemPropertyValue[] properties) {
            item.basePs = properties;
            return this;
        }

        public Builder SetExtraProperties(ItemPropertyValue[] properties) {
            item.extraPs = properties;
            return this;
        }

        public Builder CreateItem() {
            item = new ItemEquipmentData();
            return this;
        }

        public ItemEquipmentData Build() {
            return item;
        }
    }
}
