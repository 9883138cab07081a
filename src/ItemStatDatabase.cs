/*
 * Describes item stats: ItemStat names the numeric ids, ItemStatInfo carries each stat's display
 * format and its ordered value bands with affix names, and ItemStatDatabase looks up an info by
 * id. The bands set the allowed value range and pick the affix for a value, and
 * GetStatAmountByValue turns a value into a clamped amount at statPoint per unit.
 */
using UnityEngine;


public struct ItemStat {
    /// <summary>
    /// No initializer, so this id is 0.
    /// </summary>
    public static readonly int MAX_DAMAGE_POINT;
    public static readonly int MIN_DAMAGE_POINT = 1;
    public static readonly int ENHANCED_DAMAGE_PERCENT = 2;
    public static readonly int ATTACK_RATING_POINT = 3;
    public static readonly int ATTACK_RATING_PERCENT = 4;
    public static readonly int HITPOINT_POINT = 5;
    public static readonly int HITPOINT_PERCENT = 6;
    public static readonly int EVASION_POINT = 7;
    public static readonly int EVASION_PERCENT = 8;
    public static readonly int DEFENSE_POINT = 9;
    public static readonly int DEFENSE_PERCENT = 10;
    public static readonly int CRITICAL_RATE_POINT = 11;
    public static readonly int CRITICAL_RATE_PERCENT = 12;
    public static readonly int ATTACK_SPEED_POINT = 13;
    public static readonly int ATTACK_SPEED_PERCENT = 14;
    public static readonly int DOUBLE_TURN_PERCENT = 15;
    public static readonly int BONUS_EXP_PERCENT = 16;
    public static readonly int BONUS_MAGIC_FIND_PERCENT = 17;
    public static readonly int BONUS_GOLD_PERCENT = 18;
    public static readonly int REDUCE_DAMAGE_POINT = 19;
    public static readonly int DAMAGE_REFLECT_POINT = 20;
    public static readonly int DAMAGE_REFLECT_PERCENT = 21;
    public static readonly int BLOCK_DAMAGE_CHANCE = 22;
    public static readonly int BLOCK_EFFECT_CHANCE = 23;
    public static readonly int LIFE_STEAL = 24;
    public static readonly int HP_RECOVERY_POINT = 25;
    public static readonly int HP_RECOVERY_PERCENT = 26;
    public static readonly int ATTRIBUTE_STRENGTH = 27;
    public static readonly int ATTRIBUTE_AGILITY = 28;
    public static readonly int ATTRIBUTE_VITALITY = 29;
    public static readonly int ATTRIBUTE_ENDURANCE = 30;
}

[System.Serializable]
public class ItemStatInfo {
    public string statName;
    public int id;
    public bool isPrefix;
    public string statFormat;
    public bool isPercentValue;
    public ItemStatValueAffix[] statValues;
    public float statPoint;

    /// <summary>
    /// Only id, name and format are set; statValues and statPoint must be assigned before the band
    /// and amount members are used.
    /// </summary>
    public ItemStatInfo(int id, string statName, string statFormat) {
        this.id = id;
        this.statName = statName;
        this.statFormat = statFormat;
    }

    /// <summary>
    /// Reads the first band's min, and maxValue the last band's max, so bands must be in ascending
    /// order; with no bands both give 1.
    /// </summary>
    public int minValue {
        get {
            if (statValues.Length > 0) {
                return statValues[0].min;
            }
            return 1;
        }
    }

    public int maxValue {
        get {
            if (statValues.Length > 0) {
                return statValues[statValues.Length - 1].max;
            }
            return 1;
        }
    }

    /// <summary>
    /// Divides by statPoint, truncates, clamps to the band range and reports the value actually
    /// consumed. Example: statPoint 2.5, value 11, range 1 to 10: 11 / 2.5 = 4.4 becomes 4, inside
    /// the range, so amountUse is 10 and 4 is returned. A value of 0 is raised to minValue, so
    /// amountUse can exceed value.
    /// </summary>
    public int GetStatAmountByValue(int value, out int amountUse) {
        int amount = (int)(value * 1f / statPoint);
        amount = amount < minValue ? minValue : amount > maxValue ? maxValue : amount;
        amountUse = (int)(amount * statPoint);
        return amount;
    }

    /// <summary>
    /// Picks the first band containing the value; a value outside every band, even below the first,
    /// falls back to the last band's affix. With no bands the result is an empty string.
    /// </summary>
    public string GetAffixes(int value) {
        if (statValues.Length > 0) {
            int rate = -1;
            for (int i = 0; i < statValues.Length; i++) {
                if (value >= statValues[i].min && value <= statValues[i].max) {
                    rate = i;
                    break;
                }
            }

            if (rate == -1) {
                rate = statValues.Length - 1;
            }

            return statValues[rate].affix;
        }

        return string.Empty;
    }

    /// <summary>
    /// Percent stats are stored in tenths, so 155 is formatted as 15.5; other stats are formatted
    /// as stored.
    /// </summary>
    public string GetPropertyDescription(int value) {
        string description = null;
        if (isPercentValue) {
            description = string.Format(statFormat, value / 10f);
        } else {
            description = string.Format(statFormat, value);
        }

        return description;
    }
}

[System.Serializable]
public class ItemStatValueAffix {
    public string affix;
    public int min;
    public int max;
}

/// <summary>
/// Stat infos by id, the ItemStat ids 0 to 30.
/// </summary>
public class ItemStatDatabase : MonoBehaviour {
    [SerializeField] private ItemStatInfo[] stats;

    /// <summary>
    /// Returns the first info with this id, or null.
    /// </summary>
    public ItemStatInfo GetStat(int id) {
        foreach (ItemStatInfo stat in stats) {
            if (stat.id == id) {
                return stat;
            }
        }
        return null;
    }
}
