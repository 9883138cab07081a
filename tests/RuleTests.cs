/*
 * Checks the game's rules with xUnit facts. Most of them run inside a using Session, so each gets
 * a reset engine, freshly made systems and its own PlayerPrefs file, which is deleted on dispose.
 * The facts mostly call game objects directly and assert exact numbers: stack caps, level
 * arithmetic, table ranges and equip slots. The popup fact instead drives the UI through
 * Session.Do text commands and reads back Session.Screen. Random results are checked against
 * bounds from the data tables or by counting many rolls. The calculator and chest facts run
 * without a Session, and the singleton fact resets the engine itself before and after.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
    /// <summary>
    /// Builds a level 1, grade 1 item of the template with a single DEFENSE_POINT base property
    /// worth 1, so the final stat check counts one point per item still worn.
    /// </summary>
    static ItemEquipmentData Equipment(int templateId)
    {
        return Session.Item(templateId, 1, 1, new ItemPropertyValue(ItemStat.DEFENSE_POINT, 1));
    }

    [Fact]
    public void InventoryStacksEquipsRemovesAndUnloads()
    {
        using (new Session())
        {
            var inventory = new GameInventory();
            inventory.AddMiscItem(new ItemStackableData(101, 1, 95));
            inventory.AddMiscItem(new ItemStackableData(102, 1, 4));
            // Adding 10 to the stack of 95 fills it to 99, and the other 6 become a new stack at
            // the end, after the 102 stack, hence 99, 4, 6; the count sums both 101 stacks to 105.
            inventory.AddMiscItem(new ItemStackableData(101, 1, 10));
            Assert.Equal(new[] { 99, 4, 6 }, inventory.miscItems.Select(m => m.quantity));
            Assert.Equal(105, inventory.GetCountOfMiscItemWithId(101));

            // Removing 100 of 105 is expected to leave 4, 5: the first stack of 99 is used up and
            // dropped before 1 comes off the stack of 6.
            inventory.RemoveMiscItem(101, 100);
            Assert.Equal(new[] { 4, 5 }, inventory.miscItems.Select(m => m.quantity));
            // Asking for 50 when only 5 remain empties the id without an error and leaves just the
            // 102 stack.
            inventory.RemoveMiscItem(101, 50);
            Assert.Equal(0, inventory.GetCountOfMiscItemWithId(101));
            Assert.Single(inventory.miscItems);

            var sword = Equipment(1);
            var axe = Equipment(1);
            // Both items go into the bag first; equipping each in turn leaves the axe worn and
            // only the sword in the bag, so equipping takes the item out of the list and the
            // displaced one goes back in.
            inventory.AddEquipItem(sword);
            inventory.AddEquipItem(axe);
            Assert.True(inventory.ReplaceEquipItem(sword));
            Assert.True(inventory.ReplaceEquipItem(axe));
            Assert.Same(axe, inventory.weapon);
            Assert.Equal(new[] { sword }, inventory.equipItems);

            var rings = new[] { Equipment(6), Equipment(6), Equipment(6) };
            // The expected slots trace as: first ring to the right hand, second to the left, third
            // replaces the left, and the displaced second ring returns to the bag although none
            // were added to it.
            foreach (var ring in rings) inventory.ReplaceEquipItem(ring);
            Assert.Same(rings[0], inventory.rightRing);
            Assert.Same(rings[2], inventory.leftRing);
            Assert.Contains(rings[1], inventory.equipItems);
            // An item built on template 101, a misc id elsewhere in these facts, fits no slot, so
            // the call reports false.
            Assert.False(inventory.ReplaceEquipItem(Session.Item(101, 1, 1)));

            // Unloading a fresh item that is not worn leaves the weapon slot untouched; unloading
            // the worn axe clears the slot and returns the axe to the bag.
            inventory.Unload(Equipment(1));
            Assert.Same(axe, inventory.weapon);
            inventory.Unload(axe);
            Assert.Null(inventory.weapon);
            Assert.Contains(axe, inventory.equipItems);
            // Only the two rings are still worn, at 1 point each, giving 2.
            Assert.Equal(2, inventory.GetStat(ItemStat.DEFENSE_POINT));
        }
    }

    [Fact]
    public void ExpLevelsUpOnceAndTheUnlockedLevelOnlyRises()
    {
        using (new Session())
        {
            var data = GameSystem.gameData;
            // An exp of 9 stays below the first threshold, so level and exp are kept as set.
            data.exp = 9;
            Assert.Equal(1, data.level);
            Assert.Equal(9, data.exp);
            // A single assignment of 500 is expected to raise the level by one and leave exp at 0,
            // with no surplus carried over.
            data.exp = 500;
            Assert.Equal(2, data.level);
            Assert.Equal(0, data.exp);

            data.levelUnlock = 5;
            // The lower value is ignored. The value read back from the "__LOCAL__" key of the
            // session's PlayerPrefs file shows that raising the unlock also saves the profile.
            data.levelUnlock = 3;
            Assert.Equal(5, data.levelUnlock);
            Assert.Equal(5, ProfileSystem.localProfile.ProfileFromJSON(PlayerPrefs.GetString("__LOCAL__", "")).unlock);
        }
    }

    [Fact]
    public void StacksOverflowAndCombatRewardsMergeIntoTheLastStack()
    {
        using (new Session())
        {
            var stack = new ItemStackableData(101, 1, 90);
            // 90 + 20 = 110 goes over the cap of 99, so the stack keeps 99 and returns the 11 that
            // did not fit.
            Assert.Equal(11, stack.AddQuantity(20));
            Assert.Equal(99, stack.quantity);

            var reward = new CombatReward();
            reward.AddItem(new ItemStackableData(101, 1, 50));
            // 50 + 60 fills the first stack to 99 and starts a second with 11; the next 5 of the
            // same id merge into that last stack, giving 16 rather than a third entry.
            reward.AddItem(new ItemStackableData(101, 1, 60));
            Assert.Equal(new[] { 99, 11 }, reward.items.Cast<ItemStackableData>().Select(i => i.quantity));
            reward.AddItem(new ItemStackableData(101, 1, 5));
            Assert.Equal(new[] { 99, 16 }, reward.items.Cast<ItemStackableData>().Select(i => i.quantity));
            // A different id and an equipment item each add their own entry, for 4 in all.
            reward.AddItem(new ItemStackableData(102, 1, 5));
            reward.AddItem(Equipment(1));
            Assert.Equal(4, reward.items.Count);
            reward.Clear();
            Assert.Empty(reward.items);
        }
    }

    [Fact]
    public void TheGeneratorForgesEnhancesAndUpgradesWithinItsTables()
    {
        using (new Session())
        {
            var generator = DatabaseSystem.Get<RewardDatabase>().ItemGenerator;
            var items = DatabaseSystem.Get<ItemDatabase>();
            var template = items.templateDatabase.GetTemplate(1);

            // The levels cross grade steps of ten: 10 is grade 1 level 10, 11 is grade 2 level 1,
            // 23 is grade 3 level 3 and 55 is grade 6 level 5.
            foreach (var level in new[] { 1, 10, 11, 23, 55 })
            {
                var item = generator.ForgeItem(1, level, 0);
                Assert.Equal(level, (item.IGrade - 1) * 10 + item.ILevel);
                Assert.InRange(item.ILevel, 1, 10);
                // Base properties follow the template's stat order, and each value lies between
                // the template's per-level minimum and maximum times the level.
                Assert.Equal(template.baseStats.Select(s => s.statId), item.basePs.Select(p => p.propertyId));
                for (int i = 0; i < item.basePs.Length; i++)
                    Assert.InRange(item.basePs[i].value, template.baseStats[i].minPerLevel * level, template.baseStats[i].maxPerLevel * level);
                // Below level 20 an item gets at most 2 extra options, from 20 at most 3, and no
                // property id repeats among them.
                Assert.InRange(item.extraOptionCount, 0, level < 20 ? 2 : 3);
                Assert.Equal(item.extraOptionCount, item.extraPs.Select(p => p.propertyId).Distinct().Count());
                foreach (var extra in item.extraPs)
                {
                    var stat = items.statDatabase.GetStat(extra.propertyId);
                    Assert.InRange(extra.value, stat.minValue, stat.maxValue);
                }
            }

            // A sword one step below grade 1's top level, with properties 0 and 1 both at 10;
            // enhancing moves it to level 10 and raises each value by at least 1.
            var sword = Session.Item(1, 9, 1, new ItemPropertyValue(0, 10), new ItemPropertyValue(1, 10));
            generator.EnhanceItem(sword);
            Assert.Equal(10, sword.ILevel);
            Assert.InRange(sword.basePs[0].value, 11, 13);
            Assert.InRange(sword.basePs[1].value, 11, 12);

            // With the chance at 100, the upgrade surely adds one extra option; the grade rises to
            // 2 and the level restarts at 1.
            Session.Overwrite(generator, "{'upgradeOptionChance':100}");
            generator.UpgradeItem(sword);
            Assert.Equal(2, sword.IGrade);
            Assert.Equal(1, sword.ILevel);
            Assert.InRange(sword.basePs[0].value, 12, 16);
            Assert.Equal(1, sword.extraOptionCount);

            // An item already holding three extras still has three after an upgrade at full
            // chance.
            sword.extraPs = new[] { new ItemPropertyValue(3, 5), new ItemPropertyValue(5, 5), new ItemPropertyValue(7, 5) };
            generator.UpgradeItem(sword);
            Assert.Equal(3, sword.extraOptionCount);
            Session.Overwrite(generator, "{'upgradeOptionChance':0}");
            // With chance 0 and a null extra list, the upgrade leaves the count at 0 rather than
            // failing.
            sword.extraPs = null;
            generator.UpgradeItem(sword);
            Assert.Equal(0, sword.extraOptionCount);
        }
    }

    [Fact]
    public void TheCalculatorHoldsHitAndCriticalChancesAndScalesDamageByDefense()
    {
        // Defense 1000 halves 200 to 100, -1000 raises it by half to 300, and 0 leaves it
        // unchanged.
        Assert.Equal(100, Utils.Calculator.CalculateDamage(200, 1000));
        Assert.Equal(300, Utils.Calculator.CalculateDamage(200, -1000));
        Assert.Equal(200, Utils.Calculator.CalculateDamage(200, 0));

        // The expected values match wrapping into the range: 16 in 0..10 gives 6, 13 in 5..10
        // gives 5 + 3 = 8, and -3 gives 7.
        Assert.Equal(6, Utils.Math.PingPong(16, 0, 10));
        Assert.Equal(8, Utils.Math.PingPong(13, 5, 10));
        Assert.Equal(7, Utils.Math.PingPong(-3, 0, 10));

        const int rolls = 20000;
        int sureHits = 0, hopelessHits = 0, capped = 0;
        for (int i = 0; i < rolls; i++)
        {
            if (Utils.Calculator.IsAttackHit(10, 100000, 10, 0)) sureHits++;
            if (Utils.Calculator.IsAttackHit(10, 0, 10, 100000)) hopelessHits++;
            if (Utils.Calculator.IsCriticalHit(1000000)) capped++;
            // These outcomes must never vary, so they are checked on every one of the 20000
            // rounds.
            Assert.False(Utils.Calculator.IsCriticalHit(0));
            Assert.True(Utils.Calculator.canTakeDoubleTurn(1000));
            Assert.False(Utils.Calculator.canTakeDoubleTurn(0));
        }
        // 95 %, 5 % and 75 %: bounds a dozen standard deviations wide.
        Assert.InRange(sureHits, rolls * 0.92, rolls * 0.98);
        // For the 5% case the bounds 400..1600 sit 600 either side of the mean 1000, against a
        // standard deviation near 31.
        Assert.InRange(hopelessHits, rolls * 0.02, rolls * 0.08);
        Assert.InRange(capped, rolls * 0.70, rolls * 0.80);
    }

    [Fact]
    public void StatInfoClampsAmountsPicksAffixesAndFormatsPercents()
    {
        using (new Session())
        {
            var stats = DatabaseSystem.Get<ItemDatabase>().statDatabase;
            var rating = stats.GetStat(ItemStat.ATTACK_RATING_POINT);
            int used;
            // 25 yields 12 with 24 used, so 2 of value buy 1 of amount and the odd 1 is left over;
            // 1000 stops at the cap of 60 using 120; 0 still gives at least 1.
            Assert.Equal(12, rating.GetStatAmountByValue(25, out used));
            Assert.Equal(24, used);
            Assert.Equal(60, rating.GetStatAmountByValue(1000, out used));
            Assert.Equal(120, used);
            Assert.Equal(1, rating.GetStatAmountByValue(0, out used));

            // The affix steps up between 5 and 6, and 500 reaches the top word.
            Assert.Equal("Steady", rating.GetAffixes(5));
            Assert.Equal("Precise", rating.GetAffixes(6));
            Assert.Equal("Unerring", rating.GetAffixes(500));

            Assert.Equal("+10 Max Damage", stats.GetStat(ItemStat.MAX_DAMAGE_POINT).GetPropertyDescription(10));
            // Percent stats are stored in tenths, so 125 prints as 12.5%.
            Assert.Equal("+12.5% Enhanced Damage", stats.GetStat(ItemStat.ENHANCED_DAMAGE_PERCENT).GetPropertyDescription(125));
        }
    }

    [Fact]
    public void RequirementsGrowWithLevelAndFollowTheGrade()
    {
        using (new Session())
        {
            var requirements = DatabaseSystem.Get<ItemDatabase>().itemRequirementDatabase;
            var enhance = requirements.GetItemEnhanceRequirement(1);
            // Gold grows with the level: 50 at level 1 and 90 at level 3.
            Assert.Equal(50, enhance.GetRequireGold(1));
            Assert.Equal(90, enhance.GetRequireGold(3));
            Assert.Equal(5, enhance.requirements[0].GetRequireStack(4));
            // Template 8 has no enhance entry, so the lookup gives null.
            Assert.Null(requirements.GetItemEnhanceRequirement(8));

            var upgrade = requirements.GetItemUpgradeRequirement(6).GetRequirement(2);
            Assert.Equal(400, upgrade.goldCost);
            Assert.Equal(new[] { 10, 4 }, upgrade.requires.Select(r => r.stack));
            // Grade 0 indexes outside the upgrade table and throws, so callers must pass a grade
            // from 1 up.
            Assert.Throws<IndexOutOfRangeException>(() => requirements.GetItemUpgradeRequirement(6).GetRequirement(0));
        }
    }

    [Fact]
    public void AChestsNoDropPointCanLeaveItEmpty()
    {
        // A no-drop point of 100 with a single zero-chance item always gives null. With 0 no-drop
        // points the zero-chance item is never picked, so 7 always comes out; 200 draws make a
        // stray result likely to show.
        var empty = JsonUtility.FromJson<TreasureChestData>("{\"noDropPoint\":100,\"itemchances\":[{\"itemId\":1,\"chance\":0}]}");
        var sure = JsonUtility.FromJson<TreasureChestData>("{\"noDropPoint\":0,\"itemchances\":[{\"itemId\":1,\"chance\":0},{\"itemId\":7,\"chance\":5}]}");
        for (int i = 0; i < 200; i++)
        {
            Assert.Null(empty.GetRandomItem());
            Assert.Equal(7, sure.GetRandomItem().itemId);
        }
    }

    [Fact]
    public void PopupsStackAndTheBackKeyClosesTheTopOneFirst()
    {
        using (var s = new Session())
        {
            s.MainMenu();
            // The wait lets the tab's panel transition finish before popups are opened on top of
            // it.
            s.Do("tap ShareContent ButtonTabEquipment", "wait 2.5");
            UISystem.ShowPopup<PopupHeroInformation>();
            UISystem.ShowPopup<PopupInventoryItemInfo>();
            // The back key closes only the popup opened last, then the one under it, and leaves
            // the equipment panel showing.
            s.Do("back");
            Assert.Contains("popups: PopupHeroInformation\n", s.Screen);
            s.Do("back");
            Assert.Contains("popups: \n", s.Screen);
            Assert.Contains("panels: PanelEquipment", s.Screen);

            s.Do("tap PanelEquipment OpenHeroInformationPopup", "tap PopupHeroInformation Close");
            Assert.Contains("popups: \n", s.Screen);
            // With no popup open, back leaves the panel and returns to PanelMain.
            Assert.Contains("panels: PanelMain", s.Do("back", "wait 2.5"));

            // Once unregistered, the panel can no longer be looked up.
            UISystem.UnregisterPanel(UISystem.GetPanel<PanelShop>());
            Assert.Null(UISystem.GetPanel<PanelShop>());
        }
    }

    public class ProbeSystem : SU_SingletonSystem<ProbeSystem> { }

    public class ProbeReader : MonoBehaviour
    {
        /// <summary>
        /// The reader is added before the system, so its Awake runs when Instance may not have
        /// woken yet; the fact needs Instance to find the component anyway.
        /// </summary>
        void Awake() { Assert.NotNull(ProbeSystem.Instance); }
    }

    [Fact]
    public void ASingletonFoundBeforeItWakesStaysAndADuplicateLeavesItInPlace()
    {
        Engine.Reset();
        var holder = new GameObject("Probe");
        // While the holder is inactive, neither component wakes until SetActive(true).
        holder.SetActive(false);
        holder.AddComponent<ProbeReader>();
        var probe = holder.AddComponent<ProbeSystem>();
        holder.SetActive(true);
        Assert.Same(probe, ProbeSystem.Instance);

        // Unity's == null is true for a destroyed component, so each duplicate is expected to be
        // destroyed while the first stays in place.
        Assert.True(new GameObject("Copy").AddComponent<ProbeSystem>() == null);
        Assert.True(new GameObject("Another").AddComponent<ProbeSystem>() == null);
        Assert.Same(probe, ProbeSystem.Instance);
        Engine.Reset();
    }

    [Fact]
    public void TheLocalProfileSavesAndLoadsEveryField()
    {
        using (new Session())
        {
            var local = new LocalProfile();
            // The session was made without a saved profile, so init starts at level 1 and unlock
            // 1.
            local.InitProfile();
            Assert.Equal(1, local.Profile.level);
            Assert.Equal(1, local.Profile.unlock);

            local.Profile.gold = 77;
            local.Profile.exp = 5;
            var ring = Session.Item(6, 3, 2, new ItemPropertyValue(ItemStat.ATTACK_RATING_POINT, 9));
            ring.extraPs = new[] { new ItemPropertyValue(ItemStat.LIFE_STEAL, 12) };
            local.Profile.heroInventory.rightRing = ring;
            local.Profile.heroInventory.miscItems.Add(new ItemStackableData(102, 1, 8));
            local.SaveProfile();

            // A second LocalProfile reads only what SaveProfile wrote to the PlayerPrefs file.
            var loaded = new LocalProfile();
            loaded.InitProfile();
            Assert.Equal(77, loaded.Profile.gold);
            Assert.Equal(5, loaded.Profile.exp);
            var loadedRing = loaded.Profile.heroInventory.rightRing;
            Assert.Equal(new[] { 6, 3, 2 }, new[] { loadedRing.TemplateId, loadedRing.ILevel, loadedRing.IGrade });
            Assert.Equal(9, loadedRing.GetTotalProperties(ItemStat.ATTACK_RATING_POINT));
            Assert.Equal(12, loadedRing.GetExtraProperties(ItemStat.LIFE_STEAL));
            Assert.Equal(8, loaded.Profile.heroInventory.GetCountOfMiscItemWithId(102));
        }
    }

    [Fact]
    public void CombatUnitsRegenUpToTheirMaxAndReducedHitsFloorAtMinusOne()
    {
        using (new Session())
        {
            var hero = new HeroData.Builder().Build().SetHP(500).SetHPRecoveryPercent(20).SetHPRecoveryPoint(3)
                .SetMinDamage(10).SetMaxDamage(10).SetAttackSpeed(50).GetUnit();
            var unit = new UnitCombatElement();
            unit.hpBar = Scene.Fill(new GameObject("HP").AddComponent<CombatHP>());
            unit.unitSr = new GameObject("Body").AddComponent<SpriteRenderer>();
            // The hero has 500 max HP and 3 recovery points.
            unit.LoadHeroData(hero, 4);
            unit.Load();

            unit.TakeDamage(100);
            // After 100 damage HP is 400, and regen restores 13 of it, 10 plus the 3 points.
            Assert.Equal(13, unit.Regen());
            Assert.Equal(413, unit.Hp);
            // Negative damage heals 85, to 498, so the next regen is capped at the 2 left before
            // 500 and the one after that gives 0.
            unit.TakeDamage(-85);
            Assert.Equal(2, unit.Regen());
            Assert.Equal(0, unit.Regen());
            Assert.False(unit.isDead);

            var target = new UnitCombatElement();
            target.CopyDataFrom(new HeroData.Builder().Build().SetDamageReducePoint(50).SetAttackSpeed(50).GetUnit());
            int damage, reduced;
            bool critical;
            // A 10-damage hit against 50 points of damage reduction floors at -1 instead of going
            // lower.
            unit.ProcessAttack(target, out damage, out critical, out reduced);
            Assert.Equal(-1, damage);
            Assert.False(critical);
            // With equal attack speeds of 50, the test expects the attacker to count as quicker.
            Assert.True(unit.isQuickerThan(target));
        }
    }
}
