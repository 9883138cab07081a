/*
 * Holds the serialized hero list and a level table. GetHero(int) scans the list in order and
 * returns the first hero with that id, or null when none matches. The private overload turns one
 * comma-separated text row into a HeroData through the builder.
 */
using UnityEngine;

using System.Collections.Generic;

public class HeroDatabase : BaseDatabase {
    [SerializeField] private List<HeroData> heroes;
    [SerializeField] private LevelDatabase levelDatabase;

    public HeroData GetHero(int id) {
        for(int i = 0; i < heroes.Count; i ++) {
            if (heroes[i].Id == id) {
                return heroes[i];
            }
        }

        return null;
    }

    public LevelDatabase LevelDatabase { get { return levelDatabase; } }

    public override void Init() {
    }

    /// <summary>
    /// Fields are read by pre-incrementing dataIndex, so the row needs 22 values in this order: id,
    /// name, exp, gold and luck rates, hp, hp recovery point and percent, min and max damage,
    /// critical chance, attack speed, attack rating, evasion, defense, damage reduce, block and
    /// block effect chance, reflect point and percent, life steal, double turn. Fewer fields throw
    /// IndexOutOfRangeException, a non-integer throws FormatException, and extra fields are
    /// ignored.
    /// </summary>
    private HeroData GetHero(HeroData.Builder builder, string data) {
        string[] heroData = data.Split (',');

        int dataIndex = 0;
        return builder.Build ()
            .SetId (int.Parse (heroData [dataIndex]))
            .SetName (heroData [++dataIndex])
            .SetExpRate (int.Parse (heroData [++dataIndex]))
            .SetGoldRate (int.Parse(heroData [++dataIndex]))
            .SetLuckRate (int.Parse(heroData [++dataIndex]))
            .SetHP (int.Parse(heroData [++dataIndex]))
            .SetHPRecoveryPoint(int.Parse(heroData [++dataIndex]))
            .SetHPRecoveryPercent(int.Parse(heroData [++dataIndex]))
            .SetMinDamage (int.Parse(heroData [++dataIndex]))
            .SetMaxDamage (int.Parse(heroData [++dataIndex]))
            .SetCriticalChance(int.Parse(heroData [++dataIndex]))
            .SetAttackSpeed(int.Parse(heroData [++dataIndex]))
            .SetAttackRating (int.Parse(heroData [++dataIndex]))
            .SetEvasion (int.Parse(heroData [++dataIndex]))
            .SetDefense (int.Parse(heroData [++dataIndex]))
            .SetDamageReducePoint(int.Parse(heroData [++dataIndex]))
            .SetBlockChance(int.Parse(heroData [++dataIndex]))
            .SetBlockEffectChance(int.Parse(heroData [++dataIndex]))
            .SetDamageReflectPoint(int.Parse(heroData [++dataIndex]))
            .SetDamageReflectPercent(int.Parse(heroData [++dataIndex]))
            .SetLifeStealPercent(int.Parse(heroData [++dataIndex]))
            .SetDoubleTurnChance(int.Parse(heroData [++dataIndex]))
            .GetUnit();
    }
}
