/*
 * Lists instance maps. Init prepares the factory, and each Open clears the earlier entries and
 * creates one UI per map data, in the order of the database's map array.
 */
using static HelperSystem;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// UI Tab được dùng để thể hiện các ải 
/// </summary>
public class UITabInstanceNormal : sTab
{
    [SerializeField]
    private InstanceMapSelectUIFactory factory;

    [SerializeField]
    private Transform root;

    public override void Init()
    {
        base.Init();
        factory.Init();
    }

    public override void Open()
    {
        base.Open();
        factory.ClearAll();

        InstanceMapData[] datas = DatabaseSystem.Get<MapDatabase>().InstanceMapDatabase.MapDatas;
        InstanceMapSelectUI ui;
        for (int i =0;i< datas.Length; i++)
        {
            ui = factory.GetInstance();
            ui.Load(datas[i]);
        }
    }
}
