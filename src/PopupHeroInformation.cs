/*
 * Read-only hero stat sheet, rebuilt every time the popup is shown. BuildText copies hero entry 1
 * from the HeroDatabase into a new HeroData, sets its level from the saved game data, and fills
 * five text fields in turn. The five Build methods share one StringBuilder, and each resets it
 * before writing. Item bonuses come from the inventory's GetStat totals. Percent stats are stored
 * in tenths of a percent, so they are divided by 10 for display and by 1000 when used as a
 * multiplier.
 */
using UnityEngine;
using System.Text;
using UnityEngine.UI;

public class PopupHeroInformation : sPopup {
    [SerializeField]
    private Text heroClassText;
    [SerializeField]
    private Text heroBonusText;
    [SerializeField]
    private Text heroBasicStatText;
    [SerializeField]
    private Text heroDefensiveStatText;
    [SerializeField]
    private Text heroOffensiveStatText;

    /// <summary>
    /// Created in Init and shared by every Build method. Each method clears it before use, so their
    /// order only affects which text field is written when.
    /// </summary>
    private StringBuilder builder;

    public override void Init () {
        base.Init ();
        builder = new StringBuilder ();
    }

    public override void Show () {
        base.Show ();
        BuildText ();
        // The screen view is logged after the text is built, on each opening.
        ThirdPartySystem.Get<GoogleAnalytics> ().LogScreen ("Hero Information");
    }

    private void BuildText () {
        HeroData baseHero = DatabaseSystem.Get<HeroDatabase> ().GetHero (1);
        GameData data = GameSystem.gameData;

        // The level is set on a new HeroData rather than on the object the database returned.
        HeroData hero = new HeroData ();
        hero.CopyDataFrom (baseHero);
        // The level must be set before the Build calls, because BuildClass prints it.
        hero.level = data.level;

        BuildClass (hero);
        BuildBonus (hero, data.Inventory);
        BuildBasicStat (hero, data.Inventory);
        BuildOffensiveStat (hero, data.Inventory);
        BuildDefensiveStat (hero, data.Inventory);
    }

    private void BuildClass (HeroData hero) {
        builder.Length = 0;
        // This produces a line such as "Name Lvl 12".
        builder.Append (hero.unitName).Append (" Lvl ").Append (hero.level);
        heroClassText.text = builder.ToString ();
    }

    private void BuildBonus (HeroData hero, GameInventory inventory) {
        builder.Length = 0;
        // Rates are in tenths of a percent, and multiplying by 1f forces float division. An
        // ExpRate of 50 plus an item bonus of 25 shows as 7.5 %.
        builder.AppendLine (string.Format ("Bonus EXP: <color=#FFDE00>{0}</color> %",
            ((hero.ExpRate + inventory.GetStat (ItemStat.BONUS_EXP_PERCENT)) * 1f / 10f)));

        builder.AppendLine (string.Format ("Bonus Gold: <color=#FFDE00>{0}</color> %",
            ((hero.GoldRate + inventory.GetStat (ItemStat.BONUS_GOLD_PERCENT)) * 1f / 10f)));

        // Magic find is summed without scaling and shown as points rather than a percent.
        builder.Append (string.Format ("Magic Find: <color=#FFDE00>{0}</color> p",
            (hero.LuckRate + inventory.GetStat (ItemStat.BONUS_MAGIC_FIND_PERCENT))));

        heroBonusText.text = builder.ToString ();
    }

    private void BuildBasicStat (HeroData hero, GameInventory inventory) {
        builder.Length = 0;
        // Each total attribute is cast to int, which truncates it, and the item's attribute bonus
        // is shown beside it.
        builder.AppendLine (string.Format ("Strength :{0} <color=#9AEF3F>+{1}</color>",
            (int)hero.TotalStrength, inventory.GetStat (ItemStat.ATTRIBUTE_STRENGTH)));
        builder.AppendLine (string.Format ("Agility :{0} <color=#9AEF3F>+{1}</color>",
            (int)hero.TotalAgility, inventory.GetStat (ItemStat.ATTRIBUTE_AGILITY)));
        builder.AppendLine (string.Format ("Vitality :{0} <color=#9AEF3F>+{1}</color>",
            (int)hero.TotalVitality, inventory.GetStat (ItemStat.ATTRIBUTE_VITALITY)));
        builder.Append (string.Format ("Endurance :{0} <color=#9AEF3F>+{1}</color>",
            (int)hero.TotalEndurance, inventory.GetStat (ItemStat.ATTRIBUTE_ENDURANCE)));
        heroBasicStatText.text = builder.ToString ();
    }

    private void BuildDefensiveStat (HeroData hero, GameInventory inventory) {
        builder.Length = 0;
        // The flat bonus is added to the base value scaled by a per-mille percent. With Hp 200,
        // HITPOINT_PERCENT 150 and HITPOINT_POINT 20, the bonus is 20 + 200 * 0.15 = 50. The int
        // cast truncates any fraction.
        int statBonus = (int) (inventory.GetStat (ItemStat.HITPOINT_POINT) +
            hero.Hp * (inventory.GetStat (ItemStat.HITPOINT_PERCENT) * 1f / 1000f));
        builder.AppendLine (string.Format ("HP :{0} <color=#9AEF3F>+{1}</color>",
            hero.Hp, statBonus));

        statBonus = (int) (inventory.GetStat (ItemStat.DEFENSE_POINT) +
            hero.Defense * (inventory.GetStat (ItemStat.DEFENSE_PERCENT) * 1f / 1000f));
        builder.AppendLine (string.Format ("Defense :{0} <color=#9AEF3F>+{1}</color>",
            hero.Defense, statBonus));

        statBonus = (int) (inventory.GetStat (ItemStat.EVASION_POINT) +
            hero.Evasion * (inventory.GetStat (ItemStat.EVASION_PERCENT) * 1f / 1000f));
        builder.AppendLine (string.Format ("Evasion :{0} <color=#9AEF3F>+{1}</color>",
            hero.Evasion, statBonus));

        // The regen percent is applied to hero.Hp, so the bonus grows with HP, while the base
        // figure shown is HpRecoveryPoint.
        statBonus = (int) (inventory.GetStat (ItemStat.HP_RECOVERY_POINT) +
            hero.Hp * (inventory.GetStat (ItemStat.HP_RECOVERY_PERCENT) * 1f / 1000f));
        builder.AppendLine (string.Format ("HP Regen :{0} <color=#9AEF3F>+{1}</color>",
            hero.HpRecoveryPoint, statBonus));

        // Both values are in tenths of a percent, so a stored 25 displays as 2.5%.
        builder.AppendLine (string.Format ("Life Steal :{0}% <color=#9AEF3F>+{1}%</color>",
            hero.LifeStealPercent * 1f / 10f, inventory.GetStat (ItemStat.LIFE_STEAL) * 1f / 10f));

        heroDefensiveStatText.text = builder.ToString ();
    }

    private void BuildOffensiveStat (HeroData hero, GameInventory inventory) {
        builder.Length = 0;
        // Min and max damage share ENHANCED_DAMAGE_PERCENT but have separate flat points. With
        // MinDamage 10, MaxDamage 20, a percent of 500 and no flat points, the bonuses are 5 and
        // 10.
        int minDmgBonus = (int) (inventory.GetStat (ItemStat.MIN_DAMAGE_POINT) +
            hero.MinDamage * (inventory.GetStat (ItemStat.ENHANCED_DAMAGE_PERCENT) * 1f / 1000f));
        int maxDmgBonus = (int) (inventory.GetStat (ItemStat.MAX_DAMAGE_POINT) +
            hero.MaxDamage * (inventory.GetStat (ItemStat.ENHANCED_DAMAGE_PERCENT) * 1f / 1000f));

        // The line reads, for example, "Atk :10 - 20 +(5-10)".
        builder.AppendLine (string.Format ("Atk :{0} - {1} <color=#9AEF3F>+({2}-{3})</color>",
            hero.MinDamage, hero.MaxDamage, minDmgBonus, maxDmgBonus));

        int statBonus = (int) (inventory.GetStat (ItemStat.ATTACK_SPEED_POINT) +
            hero.AttackSpeed * (inventory.GetStat (ItemStat.ATTACK_SPEED_PERCENT) * 1f / 1000f));
        builder.AppendLine (string.Format ("Atk Speed :{0} <color=#9AEF3F>+{1}</color>",
            hero.AttackSpeed, statBonus));

        statBonus = (int) (inventory.GetStat (ItemStat.ATTACK_RATING_POINT) +
            hero.AttackRating * (inventory.GetStat (ItemStat.ATTACK_RATING_PERCENT) * 1f / 1000f));
        builder.AppendLine (string.Format ("Atk Rating :{0} <color=#9AEF3F>+{1}</color>",
            hero.AttackRating, statBonus));

        statBonus = (int) (inventory.GetStat (ItemStat.CRITICAL_RATE_POINT) +
            hero.CriticalChance * (inventory.GetStat (ItemStat.CRITICAL_RATE_PERCENT) * 1f / 1000f));
        builder.AppendLine (string.Format ("Critical :{0} <color=#9AEF3F>+{1}</color>",
            hero.CriticalChance, statBonus));

        // The double turn chance is in tenths of a percent, like life steal.
        builder.AppendLine (string.Format ("Double Turn :{0}% <color=#9AEF3F>+{1}%</color>",
            hero.DoubleTurnChance * 1f / 10f, inventory.GetStat (ItemStat.DOUBLE_TURN_PERCENT) * 1f / 10f));

        heroOffensiveStatText.text = builder.ToString ();
    }
}
