/*
 * Lists the monsters of one chosen adventure map and starts fights against them. Load stores the
 * map and Reload rebuilds the list and sets the combat popup's background; OnEnable reloads
 * whenever the tab becomes active. A repeat count decides how many copies of a monster are queued
 * for combat.
 */
using static HelperSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI Tab dùng để load tất cả monster có trong map được chọn
/// </summary>
public class UITabSelectMonster : sTab
{
    [SerializeField]
    private MonsterSelectUIFactory factory;

    [SerializeField]
    private Transform root;

    /// <summary>
    /// Set to 1 in Init whatever minTime is, and changed afterwards only by IncreaseTime and
    /// DecreaseTime.
    /// </summary>
    private int times;

    [SerializeField]
    private int minTime;

    [SerializeField]
    private int maxTime;

    [SerializeField]
    private Text timeText;

    private AdventureMapData mapData;

    public override void Init()
    {
        base.Init();
        factory.Init();
        times = 1;
        UpdateTimeUI();
    }

    //khi enable thì reload luôn
    private void OnEnable()
    {
        Reload();
    }

    /// <summary>
    /// Load lại tất cả monster
    /// </summary>
    public void Reload()
    {
        // Before the first Load the map is null, and the list is left as it is.
        if (mapData != null)
        {
            factory.ClearAll();
            int levelUnlock = GameSystem.gameData.levelUnlock;
            PopupCombat popup = UISystem.GetPopup<PopupCombat>();

            popup.SetEnvironment(mapData.background);

            //Load monster
            int[] monsters = mapData.monsters;
            MonsterDatabase database = DatabaseSystem.Get<MonsterDatabase>();
            MonsterData mData;
            MonsterSelectUI mUI;

            foreach (int m in monsters)
            {
                mData = database.GetMonster(m);
                if (mData.level > levelUnlock)
                {
                    // Stops at the first monster above the unlocked level, so later entries in the
                    // map's array stay hidden even if their level is lower.
                    break;
                }
                mUI = factory.GetInstance(root);
                mUI.SetUITab(this);
                mUI.Load(mData);
            }
        }
    }

    public void Load(AdventureMapData mapData)
    {
        this.mapData = mapData;
        Reload();
    }

    /// <summary>
    /// Gọi khi tiến hành chiến đấu
    /// </summary>
    /// <param name="data"></param>
    public void Fight(MonsterData data)
    {
        PopupCombat popup = UISystem.GetPopup<PopupCombat>();
        int levelUnlock = GameSystem.gameData.levelUnlock;
        popup.ClearCombatStack();

        // Repeats apply only when levelUnlock is strictly above the monster's level: with times 3
        // and levelUnlock 10, a level 5 monster is queued three times but a level 10 monster once.
        if (levelUnlock > data.level)
        {
            for (int i = 0; i < times; i++)
            {
                popup.AddUnitToStack(data.id, 1, 1);
            }
        }
        else
        {
            popup.AddUnitToStack(data.id, 1, 1);
        }

        UISystem.ShowPopup<PopupCombat>().BeginBattle();
    }

    /// <summary>
    /// Tăng số lượt 
    /// </summary>
    public void IncreaseTime()
    {
        times++;
        // The count wraps around: with minTime 1 and maxTime 5, increasing from 5 gives 1 and
        // decreasing from 1 gives 5.
        if (times > maxTime)
        {
            times = minTime;
        }

        UpdateTimeUI();
    }

    public void DecreaseTime()
    {
        times--;
        if (times < minTime)
        {
            times = maxTime;
        }

        UpdateTimeUI();
    }

    private void UpdateTimeUI()
    {
        timeText.text = string.Format("{0}/{1}", times, maxTime);
    }
}
