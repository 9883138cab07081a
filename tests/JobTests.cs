/*
 * Plays the game as a user would, through a Session that runs the scene's frame loop: Do takes
 * scripted steps such as waits in seconds, taps on a named object's method, button presses,
 * pointer downs and the back key, and returns the screen as text. Each test asserts on that text,
 * on the profile the game saved and in places on the log, and Restart checks what survives a
 * relaunch. The helpers build a starting profile and item property values.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, through the example's scene and frame loop, with the taps a user makes.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Counts non-overlapping occurrences of the text taken literally; Regex.Escape keeps
    /// characters such as the parentheses in "(Clone)" from being read as a pattern.
    /// </summary>
    static int Count(string screen, string text)
    {
        return Regex.Matches(screen, Regex.Escape(text)).Count;
    }

    /// <summary>
    /// The defaults give a new player: no gold, level 1, no experience and one unlocked monster;
    /// each test names only the values it changes.
    /// </summary>
    static LocalUserProfile Profile(int gold = 0, int level = 1, int exp = 0, int unlock = 1)
    {
        var profile = new LocalUserProfile();
        profile.gold = gold;
        profile.level = level;
        profile.exp = exp;
        profile.unlock = unlock;
        return profile;
    }

    static ItemPropertyValue P(int id, int value)
    {
        return new ItemPropertyValue(id, value);
    }

    [Fact]
    public void StartRunsTheIntroAndRefusesTapsUntilItEnds()
    {
        using (var s = new Session())
        {
            // The screen starts with loading=1 and only the intro panel; a tap after 2.5 s is
            // refused, 6 s more bring the prompt to continue, and the same tap then leads to the
            // main menu.
            Assert.Contains("loading=1", s.Screen);
            Assert.Contains("panels: PanelIntro", s.Screen);
            Assert.Contains("refused", s.Do("wait 2.5", "tap PanelIntro OpenMainMenu"));
            Assert.Contains("loadingText: Loading Monsters...", s.Screen);
            Assert.Contains("loadingText: Tap to continue...", s.Do("wait 6"));
            s.Do("tap PanelIntro OpenMainMenu", "wait 2.5");
            Assert.Contains("panels: PanelMain", s.Screen);
            Assert.Contains("ShareContent/title: Main Menu", s.Screen);
        }
    }

    [Fact]
    public void HeaderShowsTheProfileAndEveryButtonOpensItsPanel()
    {
        using (var s = new Session(Profile(gold: 120, level: 3, exp: 25)))
        {
            // The 8 s wait lets loading end before the intro's What's New button is tapped.
            s.Do("wait 8", "tap PanelIntro OpenWhatNewPanel", "wait 2.5");
            Assert.Contains("title: What's New?", s.Screen);
            s.Do("tap PanelWhatNew OpenMainmenu", "wait 2.5");
            Assert.Contains("goldText: 120", s.Screen);
            Assert.Contains("levelText: 3", s.Screen);
            // Level 3 with 25 experience is shown against 90.
            Assert.Contains("expText: 25/90", s.Screen);
            // Each row is a tap, the panel that must then be current and the title the shared
            // header must show; the skills tab is pinned with the title Shop.
            var steps = new[]
            {
                new[] { "tap ShareContent ButtonTabEquipment", "PanelEquipment", "Equipment" },
                new[] { "tap ShareContent ButtonTabInventory", "PanelInventory", "Inventory" },
                new[] { "tap ShareContent ButtonTabShop", "PanelShop", "Shop" },
                new[] { "tap ShareContent ButtonTabSkill", "PanelSkills", "Shop" },
                new[] { "tap ShareContent ButtonTabMenu", "PanelMain", "Main Menu" },
                new[] { "tap PanelMain OpenAdventure", "PanelAdventure", "Adventure" },
                new[] { "tap ShareContent ButtonTabMenu", "PanelMain", "Main Menu" },
                new[] { "tap PanelMain OpenInstanceMap", "PanelInstance", "Instance" },
                new[] { "tap ShareContent ButtonTabMenu", "PanelMain", "Main Menu" },
                new[] { "tap PanelMain OpenAlchemy", "PanelAlchemy", "Alchemy" },
                new[] { "tap ShareContent ButtonTabMenu", "PanelMain", "Main Menu" },
                new[] { "tap PanelMain OpenShop", "PanelShop", "Shop" },
            };
            foreach (var step in steps)
            {
                s.Do(step[0], "wait 2.5");
                // The trailing newline makes each match end with the line, so a value such as Main
                // Menu cannot pass as the start of a longer one.
                Assert.Contains("panels: " + step[1] + "\n", s.Screen);
                Assert.Contains("ShareContent/title: " + step[2] + "\n", s.Screen);
            }
        }
    }

    [Fact]
    public void EachTutorialShowsOnceAndStaysCompletedAfterARestart()
    {
        // With tutorials not done the first shows on the main menu; once completed it stays gone
        // after a restart, and the second waits for the equipment tab.
        using (var s = new Session(tutorialsDone: false))
        {
            s.MainMenu();
            Assert.Contains("TutorialUnit1/label: Tutorial 1", s.Screen);
            Assert.DoesNotContain("PopupTutorial", s.Do("tap TutorialUnit CompleteTutorial"));
            s.Restart();
            Assert.DoesNotContain("PopupTutorial", s.MainMenu());
            Assert.Contains("TutorialUnit2/label: Tutorial 2", s.Do("tap ShareContent ButtonTabEquipment", "wait 2.5"));
        }
    }

    [Fact]
    public void WinningAFightGrantsTheRewardLevelsUpAndUnlocksTheNextMonster()
    {
        using (var s = new Session())
        {
            s.MainMenu();
            // The win and the dropped item asserted below rest on StrongHeroAndSureDrops.
            Session.StrongHeroAndSureDrops();
            s.Do("tap PanelMain OpenAdventure", "wait 2.5");
            // With one monster unlocked only one map is listed, and its list shows the first
            // monster and not the next.
            Assert.Equal(1, Count(s.Screen, "/mapName:"));
            s.Do("tap AdventureMapSelectUI OpenMapData");
            Assert.Contains("monsterNameText: Meadow Slime", s.Screen);
            Assert.DoesNotContain("Meadow Wolf", s.Screen);

            s.Do("tap MonsterSelectUI Fight");
            Assert.Contains("popups: PopupCombat", s.Screen);
            s.WaitFor("Victory!");
            Assert.Contains("winObj/expText: 16", s.Screen);
            Assert.Contains("winObj/root/ItemEquipmentUI(Clone)", s.Screen);
            // The gold won is read from the result panel; the profile began with none, so the
            // saved total must equal it.
            var gold = int.Parse(Regex.Match(s.Screen, "winObj/goldText: (\\d+)").Groups[1].Value);

            var saved = s.SavedProfile();
            Assert.Equal(gold, saved.gold);
            // 16 experience from level 1 and 0 leaves level 2 with 0 saved, and unlock rises from
            // 1 to 2, so the next monster is listed after closing.
            Assert.Equal(2, saved.level);
            Assert.Equal(0, saved.exp);
            Assert.Equal(2, saved.unlock);
            Assert.NotEmpty(saved.heroInventory.equipItems);

            s.Do("tap PopupCombatResult Close", "tap PopupCombat Close");
            Assert.Contains("panels: PanelAdventure", s.Screen);
            Assert.Contains("monsterNameText: Meadow Wolf", s.Screen);
            Assert.Contains("levelText: 2", s.Screen);
        }
    }

    [Fact]
    public void LosingToAMonsterFarAboveTheHeroGivesNoRewardAndTheBannerShowsOnlyInCombat()
    {
        using (var s = new Session(Profile(gold: 10, unlock: 49)))
        {
            s.MainMenu();
            // Hp 1 with no evasion, defense or recovery makes the fight end in defeat; unlock 49
            // lists eight maps and reaches monster #6 of map #8.
            Session.Overwrite(Session.Hero, "{'hp':1,'evasion':0,'defense':0,'hpRecoveryPoint':0,'hpRecoveryPercent':0}");
            s.Do("tap PanelMain OpenAdventure", "wait 2.5");
            Assert.Equal(8, Count(s.Screen, "/mapName:"));
            Assert.Contains("banner: hidden", s.Screen);
            s.Do("tap AdventureMapSelectUI#8 OpenMapData", "tap MonsterSelectUI#6 Fight");
            Assert.Contains("monsterName: Abyss Troll", s.Screen);
            Assert.Contains("banner: shown", s.Screen);
            s.WaitFor("Defeated...");
            Assert.DoesNotContain("Victory!", s.Screen);
            // The banner shows only while the combat popup is open, and after the defeat gold
            // stays 10 and unlock stays 49.
            Assert.Contains("banner: hidden", s.Do("tap PopupCombatResult Close"));
            Assert.Contains("goldText: 10", s.Do("tap PopupCombat Close"));
            Assert.Equal(49, s.SavedProfile().unlock);
        }
    }

    [Fact]
    public void ARepeatCountFightsABeatenMonsterThatManyTimesAndTheNewestOnce()
    {
        using (var s = new Session(Profile(unlock: 3)))
        {
            s.MainMenu();
            Session.StrongHeroAndSureDrops();
            s.Do("tap PanelMain OpenAdventure", "wait 2.5", "tap AdventureMapSelectUI OpenMapData");
            // The count starts at 1 of 10: two increases give 3, three decreases go 2, 1 and then
            // wrap to 10, one increase wraps back to 1, and two more set 3 for the fight.
            Assert.Contains("timeText: 3/10", s.Do("tap UITabSelectMonster IncreaseTime", "tap UITabSelectMonster IncreaseTime"));
            Assert.Contains("timeText: 10/10", s.Do("tap UITabSelectMonster DecreaseTime", "tap UITabSelectMonster DecreaseTime", "tap UITabSelectMonster DecreaseTime"));
            Assert.Contains("timeText: 1/10", s.Do("tap UITabSelectMonster IncreaseTime"));
            s.Do("tap UITabSelectMonster IncreaseTime", "tap UITabSelectMonster IncreaseTime");

            // Three rounds against the first monster give 48 experience in all; the newest
            // unlocked monster, #3 with unlock 3, is fought only once.
            Assert.Contains("currentTurnText: 1/3", s.Do("tap MonsterSelectUI Fight"));
            s.WaitFor("currentTurnText: 2/3");
            s.WaitFor("Victory!");
            Assert.Contains("currentTurnText: 3/3", s.Screen);
            Assert.Contains("winObj/expText: 48", s.Screen);

            s.Do("tap PopupCombatResult Close", "tap PopupCombat Close");
            Assert.Contains("currentTurnText: 1/1", s.Do("tap MonsterSelectUI#3 Fight"));
        }
    }

    [Fact]
    public void AnInstanceListsItsLastMonstersAndFightsEveryUnitInTurn()
    {
        using (var s = new Session())
        {
            s.MainMenu();
            Session.StrongHeroAndSureDrops();
            s.Do("tap PanelMain OpenInstanceMap", "wait 2.5");
            // The instance list shows its maps and their monsters, the third at level 40; opening
            // a map starts the fight at once, over three units, for 98 experience in all.
            Assert.Contains("mapName: Goblin Camp", s.Screen);
            Assert.Contains("mapName: Dragon Lair", s.Screen);
            Assert.Contains("MonsterUILoader3/level: 40", s.Screen);
            Assert.Contains("currentTurnText: 1/3", s.Do("tap InstanceMapSelectUI OpenMapData"));
            s.WaitFor("Victory!");
            Assert.Contains("currentTurnText: 3/3", s.Screen);
            Assert.Contains("winObj/expText: 98", s.Screen);
        }
    }

    [Fact]
    public void InventoryItemsShowTheirInfoAndCanBeUsedOrSold()
    {
        var profile = Profile();
        // The bag gets an equip item with defense 2 and hit points 4, and a stack of misc item 101
        // that shows as 5.
        profile.heroInventory.equipItems.Add(Session.Item(4, 1, 1, P(ItemStat.DEFENSE_POINT, 2), P(ItemStat.HITPOINT_POINT, 4)));
        profile.heroInventory.miscItems.Add(new ItemStackableData(101, 1, 5));
        using (var s = new Session(profile))
        {
            s.MainMenu();
            s.Do("tap ShareContent ButtonTabInventory", "wait 2.5");
            Assert.Contains("UIInventoryTabItem/List/ItemEquipmentUI(Clone)/descriptionText: +1", s.Screen);
            s.Do("tap ItemEquipmentUI OpenPopupInfo");
            Assert.Contains("itemNameTxt: Mail", s.Screen);
            Assert.Contains("Rarity: <color=#FFFFFF>Normal</color>", s.Screen);
            Assert.Contains("+4 Hit Points", s.Screen);
            Assert.Contains("itemPriceText: 55", s.Screen);
            // Using the item equips it as armor: it leaves the bag list, and the saved armor
            // reports its 4 hit points.
            s.Do("tap PopupInventoryItemInfo Use");
            Assert.DoesNotContain("UIInventoryTabItem/List/ItemEquipmentUI", s.Screen);
            Assert.Equal(4, s.SavedProfile().heroInventory.armor.GetBaseProperties(ItemStat.HITPOINT_POINT));

            // Tab 1 holds the misc items; the stack is priced 25 and selling takes all of it,
            // leaving gold 25 and no misc items saved.
            s.Do("tap PanelInventory OpenTab 1");
            Assert.Contains("UIInventoryTabMisc/List/ItemEquipmentUI(Clone)/descriptionText: 5", s.Screen);
            Assert.Contains("itemPriceText: 25", s.Do("tap ItemEquipmentUI OpenPopupInfo"));
            s.Do("tap PopupInventoryItemInfo Sell");
            Assert.Contains("goldText: 25", s.Screen);
            Assert.DoesNotContain("UIInventoryTabMisc/List/ItemEquipmentUI", s.Screen);
            Assert.Equal(25, s.SavedProfile().gold);
            Assert.Empty(s.SavedProfile().heroInventory.miscItems);
        }
    }

    [Fact]
    public void EquipmentShowsTheSlotsTheHeroBonusesAndUnloadsIntoTheBag()
    {
        var profile = Profile();
        profile.heroInventory.armor = Session.Item(4, 1, 1, P(ItemStat.DEFENSE_POINT, 2), P(ItemStat.HITPOINT_POINT, 4));
        using (var s = new Session(profile))
        {
            s.MainMenu();
            s.Do("tap ShareContent ButtonTabEquipment", "wait 2.5");
            Assert.Contains("PanelEquipment/armor/descriptionText: +1", s.Screen);
            s.Do("tap PanelEquipment OpenHeroInformationPopup");
            // The equipped armor's 4 hit points and 2 defense show as bonuses beside the hero's
            // base 220 and 20.
            Assert.Contains("HP :220 <color=#9AEF3F>+4</color>", s.Screen);
            Assert.Contains("Defense :20 <color=#9AEF3F>+2</color>", s.Screen);
            s.Do("back", "tap ItemEquipmentUI OpenPopupInfo");
            Assert.Contains("popups: PopupEquipmentItemInfo", s.Screen);
            Assert.Contains("itemNameTxt: Mail", s.Screen);
            // Unloading moves the armor back to the bag: the slot empties on screen and in the
            // saved profile, which then holds one equip item.
            s.Do("tap PopupEquipmentItemInfo Unload");
            Assert.DoesNotContain("PanelEquipment/armor", s.Screen);
            Assert.Null(s.SavedProfile().heroInventory.armor);
            Assert.Single(s.SavedProfile().heroInventory.equipItems);

            // The test button shows an item at +3 with 55 attack rating.
            s.Do("tap PanelEquipment TestButton");
            Assert.Contains("itemLevelTxt: +3", s.Screen);
            Assert.Contains("+55 Attack Rating", s.Screen);
        }
    }

    [Fact]
    public void TheShopListsItsGoodsAndShowsAnEntryWithItsPrice()
    {
        using (var s = new Session())
        {
            s.MainMenu();
            s.Do("tap PanelMain OpenShop", "wait 2.5");
            // Three goods are listed and no entry is open until one is tapped; #2 is priced in
            // gems, #3 in gold.
            Assert.Equal(3, Count(s.Screen, "ItemSellableUI(Clone)/itemQuantityText"));
            Assert.DoesNotContain("tabItemInfo", s.Screen);
            s.Do("tap ItemSellableUI#2 OpenUIItem");
            Assert.Contains("tabItemInfo/itemNameText: Magic Dust", s.Screen);
            Assert.Contains("tabItemInfo/itemPriceText: 40 Gem", s.Screen);
            Assert.Contains("tabItemInfo/itemPriceText: 45 Gold", s.Do("tap ItemSellableUI#3 OpenUIItem"));
        }
    }

    [Fact]
    public void AlchemyEnhancesWithMaterialsAndGoldThenUpgradesAtLevelTen()
    {
        var profile = Profile(gold: 1000);
        // Both items share template 7; the first tap selects the one saved at ILevel 9, and #2 is
        // the one later shown at max level.
        profile.heroInventory.equipItems.Add(Session.Item(7, 9, 1, P(ItemStat.CRITICAL_RATE_POINT, 4)));
        profile.heroInventory.equipItems.Add(Session.Item(7, 10, 7, P(ItemStat.CRITICAL_RATE_POINT, 70)));
        using (var s = new Session(profile))
        {
            s.MainMenu();
            s.Do("tap PanelMain OpenAlchemy", "wait 2.5", "tap ItemAlchemyIconUI OnClick");
            // Without materials the requirement reads 0 of 10 beside a 210 gold cost; the enhance
            // button is not interactable, so pressing it changes nothing and gold stays 1000.
            Assert.Contains("Level : <color=green>9</color> -> <color=green>10</color>", s.Screen);
            Assert.Contains("require: <color=#f64000>0</color><color=#01ff13>/10</color>", s.Screen);
            Assert.Contains("alchemyCost: 210", s.Screen);
            Assert.Contains("enhanceButton (not interactable)", s.Screen);
            Assert.Contains("does not respond", s.Do("press UITabAlchemyForgeItem enhanceButton"));
            Assert.Contains("goldText: 1000", s.Screen);

            // Materials go straight into the game data, and the icon is tapped again before the
            // enhance press.
            GameSystem.gameData.Inventory.AddMiscItem(new ItemStackableData(101, 1, 20));
            GameSystem.gameData.Inventory.AddMiscItem(new ItemStackableData(102, 1, 10));
            s.Do("tap ItemAlchemyIconUI OnClick", "press UITabAlchemyForgeItem enhanceButton");
            // Enhancing lifts the item to level 10, where the next step reads as an upgrade to
            // level 1 and the upgrade button shows; the critical value of 4 ends between 6 and 10,
            // and 1000 - 210 leaves 790 gold.
            Assert.Contains("Level : <color=green>10</color> -> <color=red>1</color>", s.Screen);
            Assert.Contains("[button] PanelRoot/PanelAlchemy/UITabAlchemyForgeItem/upgradeButton\n", s.Screen);
            var item = s.SavedProfile().heroInventory.equipItems[0];
            Assert.Equal(10, item.ILevel);
            Assert.InRange(item.basePs[0].value, 6, 10);
            Assert.Equal(790, s.SavedProfile().gold);

            // The upgrade gives grade 2 at level 1 for 200 more gold, 790 - 200 = 590, and of the
            // 20 of material 101 five are left after both steps.
            s.Do("press UITabAlchemyForgeItem upgradeButton");
            var saved = s.SavedProfile();
            Assert.Equal(2, saved.heroInventory.equipItems[0].IGrade);
            Assert.Equal(1, saved.heroInventory.equipItems[0].ILevel);
            Assert.Equal(590, saved.gold);
            Assert.Equal(5, saved.heroInventory.miscItems.Find(m => m.TemplateId == 101).quantity);
            Assert.Contains("Grade : <color=yellow>2</color>", s.Screen);

            // An item at max level shows no buttons, requirement or cost.
            s.Do("tap ItemAlchemyIconUI#2 OnClick");
            Assert.Contains("Item is already at max level", s.Screen);
            Assert.DoesNotContain("enhanceButton", s.Screen);
            Assert.DoesNotContain("upgradeButton", s.Screen);
            Assert.DoesNotContain("require:", s.Screen);
            Assert.DoesNotContain("alchemyCost:", s.Screen);
        }
    }

    [Fact]
    public void TheBackKeyStepsBackThroughTabsPopupsAndPanels()
    {
        using (var s = new Session())
        {
            s.MainMenu();
            Session.StrongHeroAndSureDrops();
            // After a won fight, back closes the monster list to the map list and a second back
            // returns to the main menu; back from the hero popup closes only the popup.
            s.Do("tap PanelMain OpenAdventure", "wait 2.5", "tap AdventureMapSelectUI OpenMapData", "tap MonsterSelectUI Fight");
            s.WaitFor("Victory!");
            s.Do("tap PopupCombatResult Close", "tap PopupCombat Close", "tap ShareContent ButtonTabMenu", "wait 2.5");
            s.Do("tap PanelMain OpenAdventure", "wait 2.5", "tap AdventureMapSelectUI OpenMapData");
            s.Do("back");
            Assert.Contains("mapName: Meadow", s.Screen);
            Assert.DoesNotContain("monsterNameText", s.Screen);
            Assert.Contains("panels: PanelMain", s.Do("back", "wait 2.5"));

            s.Do("tap ShareContent ButtonTabEquipment", "wait 2.5", "tap PanelEquipment OpenHeroInformationPopup");
            s.Do("back");
            Assert.Contains("panels: PanelEquipment", s.Screen);
            Assert.DoesNotContain("PopupHeroInformation", s.Screen);
            Assert.Contains("panels: PanelMain", s.Do("back", "wait 2.5"));
        }
    }

    [Fact]
    public void TheProfileIsKeptAcrossARestart()
    {
        // Before the restart the ring item is equipped and the three of misc 102 are sold for gold
        // 30; afterwards gold, level, experience, the ring slot and unlock 7, shown as two maps,
        // must all be loaded back.
        var profile = Profile(level: 3, exp: 25, unlock: 7);
        profile.heroInventory.equipItems.Add(Session.Item(6, 2, 1, P(ItemStat.ATTACK_RATING_POINT, 5)));
        profile.heroInventory.miscItems.Add(new ItemStackableData(102, 1, 3));
        using (var s = new Session(profile))
        {
            s.MainMenu();
            s.Do("tap ShareContent ButtonTabInventory", "wait 2.5", "tap ItemEquipmentUI OpenPopupInfo", "tap PopupInventoryItemInfo Use");
            s.Do("tap PanelInventory OpenTab 1", "tap ItemEquipmentUI OpenPopupInfo", "tap PopupInventoryItemInfo Sell");

            s.Restart();
            s.MainMenu();
            Assert.Contains("goldText: 30", s.Screen);
            Assert.Contains("levelText: 3", s.Screen);
            Assert.Contains("expText: 25/90", s.Screen);
            Assert.Contains("rightRing/descriptionText: +2", s.Do("tap ShareContent ButtonTabEquipment", "wait 2.5"));
            Assert.Equal(2, Count(s.Do("tap ShareContent ButtonTabMenu", "wait 2.5", "tap PanelMain OpenAdventure", "wait 2.5"), "/mapName:"));
        }
    }

    [Fact]
    public void AnalyticsLogsTheScreensAndEvents()
    {
        using (var s = new Session())
        {
            var log = new List<string>();
            // Every log message is recorded; the hero popup screen must be logged exactly once,
            // and the main menu, adventure and combat start must appear.
            Application.logMessageReceivedThreaded += (message, stack, type) => log.Add(message);
            s.MainMenu();
            s.Do("tap ShareContent ButtonTabEquipment", "wait 2.5", "tap PanelEquipment OpenHeroInformationPopup", "tap PopupHeroInformation Close");
            Assert.Single(log, "[Analytics] screen Hero Information");
            s.Do("tap ShareContent ButtonTabMenu", "wait 2.5");
            Session.StrongHeroAndSureDrops();
            s.Do("tap PanelMain OpenAdventure", "wait 2.5", "tap AdventureMapSelectUI OpenMapData", "tap MonsterSelectUI Fight");
            Assert.Contains("[Analytics] screen Main Menu", log);
            Assert.Contains("[Analytics] screen Adventure", log);
            Assert.Contains("[Analytics] event Combat / Start combat / Combat / 1", log);

            // A header destroyed with its scene leaves the game data's events to the next one.
            var data = GameSystem.gameData;
            // With the header gone, raising exp to 1000 must log no Level Up message, though the
            // events keep the three listeners added here.
            data.onExpChanged += value => { };
            data.onLevelChanged += value => { };
            data.onLevelUp += () => { };
            Object.Destroy(Engine.Objects.First(o => o.name == "ShareContent"));
            data.exp = 1000;
            Assert.DoesNotContain(log, message => message.Contains("Level Up"));
        }
    }

    [Fact]
    public void ADoublePointerDownOpensTheDebugLog()
    {
        using (var s = new Session())
        {
            // One pointer down on the log picker is not enough; the second opens the log panel,
            // which shows messages logged since start.
            s.Do("wait 8", "pointer HelperLogPicker");
            Assert.DoesNotContain("LogPanel", s.Screen);
            s.Do("pointer HelperLogPicker");
            Assert.Contains("HelperLog/LogPanel/Text: ", s.Screen);
            Assert.Contains("Google Admob Init!---", s.Screen);
        }
    }

    [Fact]
    public void SoundsPlayAndTheirMuteFlagsHold()
    {
        using (var s = new Session())
        {
            // Background music loops and stays on screen while a click shows once and is gone
            // after 1 s; each Toggle mutes its kind, and both mutes hold after a restart.
            s.Do("wait 8", "tap SoundEffect PlaySoundEffect click", "tap SoundBG PlayBackgroundSound theme", "tap SoundEffect PlaySoundEffect click");
            Assert.Contains("[sound] theme (loop)\n", s.Screen);
            Assert.Contains("[sound] click\n", s.Screen);
            Assert.DoesNotContain("[sound] click", s.Do("wait 1"));
            Assert.Contains("[sound] theme (loop)\n", s.Screen);
            Assert.Contains("[sound] theme (loop) (muted)", s.Do("tap SoundBG Toggle"));
            Assert.DoesNotContain("[sound] click", s.Do("tap SoundEffect Toggle", "tap SoundEffect PlaySoundEffect click"));
            s.Restart();
            s.Do("wait 8", "tap SoundBG PlayBackgroundSound theme", "tap SoundEffect PlaySoundEffect click");
            Assert.Contains("[sound] theme (loop) (muted)", s.Screen);
            Assert.DoesNotContain("[sound] click", s.Screen);
        }
    }
}
