/*
 * Runs a chain of one-on-one fights between the hero and queued monsters and collects the loot.
 * Callers clear the stack, queue monsters with AddUnitToStack, then call BeginBattle. Each fight
 * is set up by LoadCombat and played by the CombatRoutine coroutine, which alternates UnitTurn
 * calls until one side dies and then calls SetResult. A win adds to the shared CombatReward, and
 * ContinueBattle then loads the next queued monster or, after the last one, hands the reward to
 * the result popup; a loss clears the reward.
 */
using static Utils;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One queue slot. A monsterId of -1 marks it empty, so slots can be reused instead of removed.
/// </summary>
public class CombatUnitInfo
{
    public int monsterId;
    /// <summary>
    /// Passed to LoadMonsterData together with the monster when its fight loads.
    /// </summary>
    public float factor;

    public CombatUnitInfo()
    {
        monsterId = -1;
        factor = 0;
    }

    public bool isValid
    {
        get
        {
            return monsterId != -1;
        }
    }

    /// <summary>
    /// Only empties the slot. The factor keeps its last value until Set overwrites it.
    /// </summary>
    public void Clear()
    {
        monsterId = -1;
    }

    public void Set(int id, float factor = 1)
    {
        this.monsterId = id;
        this.factor = factor;
    }
}

public class PopupCombat : sPopup
{
    [SerializeField]
    private UnitCombatElement hero;

    [SerializeField]
    private UnitCombatElement monster;

    /// <summary>
    /// Animator state names played with Animator.Play: the attack for the attacker, and hit or
    /// evade for the defender.
    /// </summary>
    [Header("Animation Keys")]
    [SerializeField]
    private string key_attack;
    [SerializeField]
    private string key_hit;
    [SerializeField]
    private string key_evade;

    [SerializeField]
    private CombatTextManager textManager;

    [SerializeField]
    private ShareContent shareContent;

    [SerializeField]
    private GameObject combatContent;

    /// <summary>
    /// Totals for the whole chain of fights. BeginBattle and a loss clear it, and each win adds to
    /// it.
    /// </summary>
    private CombatReward reward;

    /// <summary>
    /// Must run before any stack method, because it creates the reward and the empty stack.
    /// </summary>
    public override void Init()
    {
        base.Init();
        reward = new CombatReward();
        combatStack = new List<CombatUnitInfo>();
    }

    [SerializeField]
    private CombatUILoader uiLoader;

    private int curTime;

    private int maxTime;

    /// <summary>
    /// Queue of fights. Valid slots are expected to form a run starting at index 0, which is how
    /// AddUnitToStack fills it after ClearCombatStack.
    /// </summary>
    private List<CombatUnitInfo> combatStack;

    /// <summary>
    /// Index in combatStack of the fight in progress.
    /// </summary>
    private int currentIndex;

    /// <summary>
    /// Number of valid slots, counted by BeginBattle. The chain ends when currentIndex reaches it.
    /// </summary>
    private int maxCount;

    [SerializeField]
    private SpriteRenderer environment;

    /// <summary>
    /// Marks every slot empty without shrinking the list, and zeroes the reward.
    /// </summary>
    public void ClearCombatStack()
    {
        for (int k = 0; k < combatStack.Count; k++)
        {
            combatStack[k].Clear();
        }

        reward.Clear();
    }

    /// <summary>
    /// Writes times copies of the monster into the slots right after the last valid one, and
    /// appends new slots when the list is too short. Example: with slots [valid, empty] and times
    /// 3, index is 1, slot 1 is reused, and slots 2 and 3 are appended.
    /// </summary>
    public void AddUnitToStack(int id, float factor = 1, int times = 1)
    {
        int index = 0;
        for (int k = 0; k < combatStack.Count; k++)
        {
            if (combatStack[k].isValid)
            {
                index = k + 1;
            }
        }

        for (int k = 0; k < times; k++)
        {
            if (index + k >= combatStack.Count)
            {
                combatStack.Add(new CombatUnitInfo());
            }
            combatStack[index + k].Set(id, factor);
        }
    }

    /// <summary>
    /// Needs at least one queued monster, because slot 0 is read directly and an empty list throws.
    /// Hides the other panels until the result popup closes, counts the fights and loads the first
    /// one.
    /// </summary>
    public void BeginBattle()
    {
        reward.Clear();
        UISystem.TemporaryHidePanel(true);
        currentIndex = 0;
        maxCount = 0;
        for (int k = 0; k < combatStack.Count; k++)
        {
            if (combatStack[k].isValid)
            {
                maxCount++;
            }
        }
        var monster = DatabaseSystem.Get<MonsterDatabase>().GetMonster(combatStack[currentIndex].monsterId);
        LoadCombat(monster, combatStack[currentIndex].factor);
        uiLoader.LoadRaidTime(currentIndex + 1, maxCount);
    }

    /// <summary>
    /// Called by SetResult after each win. Example with maxCount 3: the third win raises
    /// currentIndex to 3, so the accumulated reward goes to the win popup and levelUnlock becomes
    /// the last monster's level plus one. Earlier wins load the monster in the next slot instead.
    /// </summary>
    public void ContinueBattle()
    {
        currentIndex++;
        if (currentIndex >= maxCount)
        {
            UISystem.ShowPopup<PopupCombatResult>().ShowWinResult(reward);
            GameSystem.gameData.levelUnlock = (monster.GetOriginalData() as MonsterData).level + 1;
            ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Combating", "Win Streak" + maxCount, "Combat with " + monster.Name, maxCount);
        }
        else
        {
            var monster = DatabaseSystem.Get<MonsterDatabase>().GetMonster(combatStack[currentIndex].monsterId);
            LoadCombat(monster, combatStack[currentIndex].factor);
            uiLoader.LoadRaidTime(currentIndex + 1, maxCount);
        }
    }

    public void SetEnvironment(Sprite environment)
    {
        this.environment.sprite = environment;
    }

    public override void Show()
    {
        base.Show();
        shareContent.SetActive(false);
        combatContent.SetActive(true);
        ThirdPartySystem.Get<GoogleAnalytics>().LogScreen("Combating");
    }

    public override void ForceClose()
    {
        base.ForceClose();
        shareContent.SetActive(true);
        combatContent.SetActive(false);

    }

    /// <summary>
    /// Builds the hero again from hero entry 1 at the saved player level for every fight, so hp
    /// lost in a previous fight does not carry over.
    /// </summary>
    public void LoadCombat(MonsterData monsterData, float factor)
    {
        //hero
        var heroData = DatabaseSystem.Get<HeroDatabase>().GetHero(1);
        hero.LoadHeroData(heroData, GameSystem.gameData.level);

        //add bonus by inventory item
        hero.AddItemBonus(GameSystem.gameData.Inventory);

        //copy back to original hero data
        hero.ReOriginHeroData();
        // Load runs after the item bonus has been folded into the original, so the starting hp
        // includes item bonuses and Reset in RestartCombat restores the same values.
        hero.Load();

        //monster
        monster.LoadMonsterData(monsterData, factor);

        //UI
        uiLoader.LoadRaidTime(curTime, maxTime);
        // Runs after both units are loaded because the UI reads their current stats.
        uiLoader.LoadUI(hero, monster);

        //start animation
        StartCoroutine(CombatRoutine(hero, monster));

        // The banner shown here is hidden again when the result popup closes.
        ThirdPartySystem.Get<GoogleAdmob>().ShowBanner();
        ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Combat", "Start combat", "Combat", monsterData.level);
    }

    /// <summary>
    /// Replays the current fight from the stored originals without advancing the chain or touching
    /// the reward. The hero keeps the item bonuses that LoadCombat folded in.
    /// </summary>
    public void RestartCombat()
    {

        hero.Reset();
        monster.Reset();

        uiLoader.LoadRaidTime(currentIndex + 1, maxCount);

        //start animation
        StartCoroutine(CombatRoutine(hero, monster));
    }

    /// <summary>
    /// Each loop pass is one round: the quicker unit attacks first, with ties going to the hero,
    /// and then the other unit answers. Speed is compared again every round. After every turn the
    /// hero's death is checked before the monster's; the dead unit's animator object is hidden, and
    /// after 0.5 seconds SetResult is called and the loop ends.
    /// </summary>
    private IEnumerator CombatRoutine(UnitCombatElement hero, UnitCombatElement monster)
    {
        hero.animator.gameObject.SetActive(true);
        monster.animator.gameObject.SetActive(true);

        // Short pause before the first swing.
        yield return Yielder.GetTimeYielder(0.25f);

        while (true)
        {
            //hero turn
            if (hero.isQuickerThan(monster))
            {
                //first attack
                yield return UnitTurn(hero, monster, CombatTextSide.Hero, CombatTextSide.Monster);

                //check 
                if (hero.isDead)
                {
                    hero.animator.gameObject.SetActive(false);
                    yield return Yielder.GetTimeYielder(0.5f);
                    SetResult(false);
                    break;
                }
                else if (monster.isDead)
                {
                    monster.animator.gameObject.SetActive(false);
                    yield return Yielder.GetTimeYielder(0.5f);
                    SetResult(true);
                    break;
                }

                yield return Yielder.GetTimeYielder(0.3f);

                //second attack
                yield return UnitTurn(monster, hero, CombatTextSide.Monster, CombatTextSide.Hero);

                //check 
                if (hero.isDead)
                {
                    hero.animator.gameObject.SetActive(false);
                    yield return Yielder.GetTimeYielder(0.5f);
                    SetResult(false);
                    break;
                }
                else if (monster.isDead)
                {
                    monster.animator.gameObject.SetActive(false);
                    yield return Yielder.GetTimeYielder(0.5f);
                    SetResult(true);
                    break;
                }

                yield return Yielder.GetTimeYielder(0.3f);
            }
            else //monster turn
            {
                //first attack
                yield return UnitTurn(monster, hero, CombatTextSide.Monster, CombatTextSide.Hero);

                //check 
                if (hero.isDead)
                {
                    hero.animator.gameObject.SetActive(false);
                    yield return Yielder.GetTimeYielder(0.5f);
                    SetResult(false);
                    break;
                }
                else if (monster.isDead)
                {
                    monster.animator.gameObject.SetActive(false);
                    yield return Yielder.GetTimeYielder(0.5f);
                    SetResult(true);
                    break;
                }

                yield return Yielder.GetTimeYielder(0.3f);

                //second attack
                yield return UnitTurn(hero, monster, CombatTextSide.Hero, CombatTextSide.Monster);

                //check 
                if (hero.isDead)
                {
                    hero.animator.gameObject.SetActive(false);
                    yield return Yielder.GetTimeYielder(0.5f);
                    SetResult(false);
                    break;
                }
                else if (monster.isDead)
                {
                    monster.animator.gameObject.SetActive(false);
                    yield return Yielder.GetTimeYielder(0.5f);
                    SetResult(true);
                    break;
                }

                yield return Yielder.GetTimeYielder(0.3f);
            }
        }

        yield return Yielder.waitForEndOfFrame;
    }

    /// <summary>
    /// One attack: regen first (skipped on the bonus turn), then the attack animation, hit roll,
    /// damage, and possibly one extra turn while the defender lives. The bonus turn passes true,
    /// so it cannot chain further.
    /// </summary>
    private IEnumerator UnitTurn(UnitCombatElement attacker, UnitCombatElement defender, CombatTextSide attackerSide, CombatTextSide defenderSide, bool isTurnDouble = false)
    {
        float waitTime;

        if (!isTurnDouble)
        {
            //regen
            int hpRecovery = attacker.Regen();
            // Regen returns 0 at full hp, in which case no text is shown and there is no pause.
            if (hpRecovery != 0)
            {
                textManager.GetText(attackerSide).SetText(hpRecovery.ToString(), CombatTextType.HPRegen);
                yield return Yielder.GetTimeYielder(0.15f);
            }
        }

        //first attack
        attacker.animator.Play(key_attack);
        // Play takes effect on the next update, so one frame passes before the state length is
        // read. The hit then resolves halfway through the attack animation.
        yield return Yielder.waitForEndOfFrame;
        waitTime = attacker.animator.GetCurrentAnimatorStateInfo(0).length / 2;
        yield return Yielder.GetTimeYielder(waitTime);
        if (!attacker.isAttackHit(defender))
        {
            defender.animator.Play(key_evade);
            // A miss skips ProcessAttack, so no damage is dealt or shown.
            textManager.GetText(defenderSide).SetText("MISSED!", CombatTextType.Normal);
        }
        else
        {
            defender.animator.Play(key_hit);
            int damage;
            bool isCritical;
            int reduceDamage;
            attacker.ProcessAttack(defender, out damage, out isCritical, out reduceDamage);

            //double
            if (isTurnDouble)
            {
                // The bonus turn deals 60%, truncated: 50 becomes 30, and 7 becomes 4.
                damage = (int) (damage * 0.6f);
                reduceDamage = (int) (reduceDamage * 0.6f);
                textManager.GetText(attackerSide).SetText("DOUBLE", CombatTextType.Normal);
            }

            string damageStr = damage.ToString();

            if (isCritical)
            {
                textManager.GetText(defenderSide).SetText(damageStr, CombatTextType.Critical);
            }
            else
            {
                textManager.GetText(defenderSide).SetText(damageStr, CombatTextType.Damage);
            }
            defender.TakeDamage(damage);
        }

        yield return Yielder.waitForEndOfFrame;
        // Waits the full length of the defender's hit or evade animation before the turn ends.
        waitTime = defender.animator.GetCurrentAnimatorStateInfo(0).length;
        yield return Yielder.GetTimeYielder(waitTime);


        // Only a normal turn against a living defender may roll for the bonus turn.
        if (!isTurnDouble && !defender.isDead && attacker.canTakeDoubleTurn())
        {
            yield return UnitTurn(attacker, defender, attackerSide, defenderSide, true);
        }

    }

    private IEnumerator UnitAttackAnimation(Animator attacker, Animator defender, int damage, CombatText textCombat)
    {
        float waitTime;
        attacker.Play(key_attack);
        yield return Yielder.waitForEndOfFrame;
        waitTime = attacker.GetCurrentAnimatorStateInfo(0).length / 2;
        yield return Yielder.GetTimeYielder(waitTime);
        if (damage == 0)
        {
            defender.Play(key_evade);
            textCombat.SetText("Missed!");
        }
        else
        {
            defender.Play(key_hit);
            textCombat.SetText((-damage).ToString());
        }

        yield return Yielder.waitForEndOfFrame;
        waitTime = defender.GetCurrentAnimatorStateInfo(0).length;
        yield return Yielder.GetTimeYielder(waitTime);
    }

    /// <summary>
    /// On a win, loot is rolled through the monster's chests in order. The rolls stop at the first
    /// failed roll or at a chest that returns no item.
    /// </summary>
    private void SetResult(bool isWin)
    {
        var originalData = monster.GetOriginalData() as MonsterData;

        if (isWin)
        {
            var heroOriginalData = hero.GetOriginalData() as HeroData;
            //random items
            var treasureChestDatabase = DatabaseSystem.Get<RewardDatabase>().Treasures;
            var itemDatabase = DatabaseSystem.Get<ItemDatabase>();
            var treasureIds = originalData.treasureId;

            var expAdd = originalData.exp;
            var goldAdd = originalData.Gold;
            var gemAdd = originalData.Gem;

            // A chest succeeds when a draw in [0, 2000) is below curChance, and each success
            // multiplies curChance by 0.6. With LuckRate 0 the odds are 50%, then 30%, then 18%,
            // so later chests are reached less and less often.
            float maxChance = 1000 + heroOriginalData.LuckRate;
            float curChance = maxChance;

            for (int k = 0; k < treasureIds.Length; k++)
            {
                var chest = treasureChestDatabase.GetTreasureChest(treasureIds[k]);
                float random = Random.Range(0, 2000f);
                if (random < curChance)
                {
                    //success
                    curChance *= 0.6f;
                    var itemChance = chest.GetRandomItem();
                    if (itemChance == null)
                    {
                        break;
                    }

                    var template = itemDatabase.templateDatabase.GetTemplate(itemChance.itemId);
                    var type = itemDatabase.typeDatabase.GetType(template.typeId);
                    ItemData item;
                    if (type.stackable)
                    {
                        // Stack size grows with monster level in steps of 16 through integer
                        // division: level 35 gives 35/16+1 = 3 times the listed quantity.
                        item = new ItemStackableData(template.templateId, 1, itemChance.quantity * (monster.level / 16 + 1));
                    }
                    else
                    {
                        // The equipment level is the monster's level plus the entry's level
                        // offset, kept within 1 to 55 before the item is forged with the hero's
                        // luck.
                        var itemLevel = monster.level + itemChance.level;
                        itemLevel = Mathf.Clamp(itemLevel, 1, 55);
                        item = DatabaseSystem.Get<RewardDatabase>().ItemGenerator.ForgeItem(template.templateId, itemLevel, heroOriginalData.LuckRate);
                    }
                    // Each won chest adds its gold scaled by level/6+1, e.g. level 20 gives 4
                    // times the chest's gold. Gems are added unscaled.
                    goldAdd += chest.gold * (monster.level / 6 + 1);
                    gemAdd += chest.gem;
                    reward.AddItem(item);
                }
                else
                {
                    break;
                }
            }

            // Exp and gold are scaled by (1000 + rate)/1000, so a rate of 250 turns 80 exp into
            // 100. The cast truncates, and gems get no rate.
            expAdd = (int)((1000 + heroOriginalData.ExpRate) * expAdd * 1.0f / 1000);
            goldAdd = (int)((1000 + heroOriginalData.GoldRate) * goldAdd * 1.0f / 1000);

            reward.expAdd += expAdd;
            reward.goldAdd += goldAdd;
            reward.gemAdd += gemAdd;

            // The rewards are added before ContinueBattle so the final win popup includes this
            // fight.
            ContinueBattle();

            ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Combating", "Win", "Combat with " + monster.Name, originalData.level);
        }
        else
        {
            // A loss discards everything won earlier in the chain.
            reward.Clear();
            UISystem.ShowPopup<PopupCombatResult>().ShowLoseResult();
            ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Combating", "Lose", "Combat with " + monster.Name, originalData.level);
            ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Combating", "Lose Streak" + maxTime, "Combat with " + monster.Name, maxCount);
        }
    }

    /// <summary>
    /// Left empty, so the back button does nothing through this handler.
    /// </summary>
    public override void OnPhysicBackButtonDown()
    {
    }
}

/// <summary>
/// Running exp, gold, gem and item totals for a chain of fights.
/// </summary>
public class CombatReward
{
    public int expAdd;
    public int goldAdd;
    public int gemAdd;

    public List<ItemData> items;

    public CombatReward()
    {
        expAdd = 0;
        goldAdd = 0;
        gemAdd = 0;
        items = new List<ItemData>();
    }

    public void Clear()
    {
        expAdd = 0;
        goldAdd = 0;
        gemAdd = 0;

        items.Clear();
    }

    public void AddExp(int value)
    {
        expAdd += value;
    }

    public void AddGold(int value)
    {
        goldAdd += value;
    }

    public void AddGem(int value)
    {
        gemAdd += value;
    }

    /// <summary>
    /// A stackable item merges into the last entry with the same template; the loop keeps going
    /// after a match, so the last match is used. If that entry is below the template's maxQuantity,
    /// the value AddQuantity returns becomes the incoming item's quantity, and the item is appended
    /// only when that value is positive. If the entry is full, the incoming item is appended as a
    /// new entry. Non-stackable items are always appended.
    /// </summary>
    public void AddItem(ItemData item)
    {
        if (item is ItemStackableData)
        {
            //try to add to current items
            ItemStackableData itemConverted = null;
            ItemStackableData newAdditionedItem = null;
            for (int k = 0; k < items.Count; k++)
            {
                if (item.TemplateId == items[k].TemplateId)
                {
                    itemConverted = items[k] as ItemStackableData;
                }
            }

            if (itemConverted == null)
            {
                //create new
                items.Add(item);
            }
            else
            {
                newAdditionedItem = item as ItemStackableData;
                int quantityOrigin = newAdditionedItem.quantity;
                var template = DatabaseSystem.Get<ItemDatabase>().templateDatabase.GetTemplate(item.TemplateId);
                Debug.Log(template.maxQuantity);
                if (itemConverted.quantity < template.maxQuantity)
                {
                    int lastDif = itemConverted.AddQuantity(quantityOrigin);
                    newAdditionedItem.quantity = lastDif;
                    if (newAdditionedItem.quantity > 0)
                    {
                        items.Add(newAdditionedItem);
                    }
                }
                else
                {
                    items.Add(newAdditionedItem);
                }
            }
        }
        else
        {
            items.Add(item);
        }
    }
}
