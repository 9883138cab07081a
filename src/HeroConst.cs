/*
 * Fixed coefficients, each pairing one attribute (strength, agility, vitality, endurance) with a
 * combat stat, grouped by stat. Negative entries are attributes that lower that stat. As static
 * readonly fields on a struct with no instance fields, they are read without an instance and set
 * once when the type initializes.
 */
using UnityEngine;


public struct HeroConst {

    public static readonly float MaxDamagePerStrength = 4.5f;

    public static readonly float MinDamagePerStrength = 1.85f;

    public static readonly float MinDamagePerAgility = 0.8f;

    public static readonly float AttackRatingPerAgility = 11.2f;
    public static readonly float AttackRatingPerStrength = -1f;

    public static readonly float AttackSpeedPerAgility = 3.2f;
    public static readonly float AttackSpeedPerStrength = -0.6f;
    public static readonly float AttackSpeedPerEndurance = -0.8f;

    public static readonly float HitPointPerStrength = 3.5f;
    public static readonly float HitPointPerVitality = 21.5f;
    public static readonly float HitPointPerEndurance = -1.2f;

    public static readonly float HitPointRecoveryPerVitality = 0.1f;

    public static readonly float EvasionPerAgility = 2.5f;
    public static readonly float EvasionPerEndurance = -0.6f;

    public static readonly float DefensePerEndurance = 2.5f;
    public static readonly float DefensePerStrength = 0.6f;
    public static readonly float DefensePerAgility = -1.5f;

    public static readonly float CriticalChancePerAgility = 3.5f;
    public static readonly float CriticalChancePerStrength = -0.8f;
}
