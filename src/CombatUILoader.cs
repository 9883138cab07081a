/*
 * Fills the combat screen's widgets from a hero and a monster: both icons and levels on the top
 * bar, the monster's full stat sheet below, and one slot per treasure chest the monster can drop.
 * LoadUI reads the units' current stats, so it must run after both UnitCombatElements are loaded.
 * LoadRaidTime separately writes the fight counter.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatUILoader : MonoBehaviour 
{
    //assets
    [Header("Top UI")]
    [SerializeField]
    private Image heroIcon;

    [SerializeField]
    private Image monsterIcon;

    [SerializeField]
    private Text heroIconLevelText;

    [SerializeField]
    private Text monsterIconLevelText;

    [SerializeField]
    private Text currentTurnText;

    [Header("Bot UI")]
    [SerializeField]
    private Image monsterImg;

    [SerializeField]
    private Text monsterName;

    [SerializeField]
    private Text monsterLevel;

    [SerializeField]
    private Text monsterAtkInfoText;

    [SerializeField]
    private Text monsterDefInfoText;

    [SerializeField]
    private Text monsterHpInfoText;

    [SerializeField]
    private Text monsterARInfoText;

    [SerializeField]
    private Text monsterASPDInfoText;

    [SerializeField]
    private Text monsterCRITInfoText;

    [SerializeField]
    private CombatItemUI[] itemUIs;

    [SerializeField]
    private Sprite randomItemIcon;

    /// <summary>
    /// Expects the monster's original data to be a MonsterData. The treasure slots are filled again
    /// on every call, and any slots beyond the monster's chest count are hidden.
    /// </summary>
    public void LoadUI(UnitCombatElement hero, UnitCombatElement monster)
    {
        heroIcon.sprite = hero.icon;
        monsterIcon.sprite = monster.icon;

        heroIconLevelText.text = hero.level.ToString();
        monsterIconLevelText.text = monster.level.ToString();

        //Monster info
        monsterImg.sprite = monster.icon;
        monsterName.text = monster.Name;

        monsterLevel.text = string.Format("Level : <color=green>{0}</color>", monster.level);
        // Damage is shown as the inclusive range the attack roll draws from, e.g. ATK : 12-18.
        monsterAtkInfoText.text = string.Format("ATK : {0}-{1}", monster.MinDamage, monster.MaxDamage);
        monsterDefInfoText.text = string.Format("DEF : {0}", monster.Defense);
        monsterHpInfoText.text = string.Format("HP : {0}", monster.Hp);
        monsterARInfoText.text = string.Format("AR : {0}", monster.AttackRating);
        monsterASPDInfoText.text = string.Format("ASPD : {0}", monster.AttackSpeed);
        monsterCRITInfoText.text = string.Format("CRIT : {0}", monster.CriticalChance);

        var treasureChestDatabase = DatabaseSystem.Get<RewardDatabase>().Treasures;

        var itemDatabase = DatabaseSystem.Get<ItemDatabase>();

        Sprite itemIcon;
        Sprite itemGradeIcon;
        Sprite itemBorder;
        var originalData = monster.GetOriginalData() as MonsterData;
        int index = 0;

        // Each chest gets a slot showing the chest's placeholder icon, not the item it may drop,
        // with the rarity-0 border and the grade-1 icon. Slots are filled in order from index 0.
        foreach (var treasureId in originalData.treasureId)
        {
            var chest = treasureChestDatabase.GetTreasureChest(treasureId);
            itemIcon = chest.chestPlaceHolderIcon;
            itemBorder = itemDatabase.itemUIDatabase.GetRarity(0).border;
            itemGradeIcon = itemDatabase.itemUIDatabase.GetGradeIcon(1);
            itemUIs[index++].Load(itemIcon, itemGradeIcon, itemBorder);
        }

        // Leftover slots are hidden, e.g. slots 2 and up when the monster has two chests.
        for (int k = index; k < itemUIs.Length; k++)
        {
            itemUIs[k].SetActive(false);
        }
    }

    /// <summary>
    /// Writes the counter as current over total, e.g. 2/3 for the second of three fights.
    /// </summary>
    public void LoadRaidTime(int time, int maxTime)
    {
        currentTurnText.text = string.Format("{0}/{1}", time, maxTime);
    }
}
