using static HelperSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI Tab để chọn map
/// </summary>
public class UITabSelectMap : sTab
{
    [SerializeField]
    private AdventureMapSelectUIFactory factory;

    [SerializeField]
    private Transform root;

    public override void Init()
    {
        base.Init();
        factory.Init();
    }

    /// <summary>
    /// Each map unlocks six levels; full maps are listed, then the map in progress if it is partly
    /// done.
    /// </summary>
    public override void Open()
    {
        base.Open();
        factory.ClearAll();

        AdventureMapDatabase database = DatabaseSystem.Get<MapDatabase>().AdventureMapDatabase;

        AdventureMapSelectUI mapUI;
        int level = GameSystem.gameData.levelUnlock;
        // For example, levelUnlock 20 gives 3 full maps plus map index 3, since 20 % 6 = 2.
        level /= 6;

        // Beyond 7 full maps every one of the 8 maps is listed; exactly 7 takes the other branch,
        // where a remainder reads MapDatas[7].
        if (level > 7)
        {
            for (int i = 0; i < 8; i++)
            {
                mapUI = factory.GetInstance(root);
                mapUI.Load(database.MapDatas[i]);
            }
        }
        else
        {
            for (int i = 0; i < level; i++)
            {
                mapUI = factory.GetInstance(root);
                mapUI.Load(database.MapDatas[i]);
            }

            int remain = GameSystem.gameData.levelUnlock % 6;

            if(remain != 0)
            {
                mapUI = factory.GetInstance(root);
                mapUI.Load(database.MapDatas[level]);
            }
        }
    }
}
