/*
 * Shows an instance map entry with its name, background and portraits of its last units, and
 * starts the instance battle when picked. OpenMapData fills the PopupCombat unit stack from the
 * stored map, sets its environment, shows it, begins the battle and logs an analytics event.
 */
using UnityEngine;
using UnityEngine.UI;

public class InstanceMapSelectUI : FactoryInstance
{
    [SerializeField]
    private Image background;

    [SerializeField]
    private Text mapName;

    [SerializeField]
    private MonsterUILoader[] monsterLoaders;

    InstanceMapData mapData;
    public void Load(InstanceMapData mapData)
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.one;

        this.mapData = mapData;

        mapName.text = mapData.name;
        background.sprite = mapData.background;

        // Only the last monsterLoaders.Length units are shown: with 5 units and 3 loaders the
        // start is 2, so units 2, 3 and 4 go to loaders 0, 1 and 2. The map needs at least as many
        // units as there are loaders.
        int monsterLoaderIndex = mapData.instanceUnits.Length - monsterLoaders.Length;
        int index = 0;

        MonsterData data;
        MonsterDatabase database = DatabaseSystem.Get<MonsterDatabase>();
        for (int i = monsterLoaderIndex; i < mapData.instanceUnits.Length; ++i)
        {
            data = database.GetMonster(mapData.instanceUnits[i].id);

            monsterLoaders[index].Load(data);
            ++index;
        }
    }

    public override void ResetInstance()
    {
        transform.localScale = Vector3.one;
    }

    public void OpenMapData()
    {
        PopupCombat combat = UISystem.GetPopup<PopupCombat>();

        combat.ClearCombatStack();
        for (int i = 0; i < mapData.instanceUnits.Length; ++i)
        {
            combat.AddUnitToStack(mapData.instanceUnits[i].id, mapData.instanceUnits[i].factor, 1);
        }

        UISystem.GetPopup<PopupCombat>().SetEnvironment(mapData.background);
        UISystem.ShowPopup<PopupCombat>().BeginBattle();

        ThirdPartySystem.Get<GoogleAnalytics>().LogEvent("Instance", "Start Instance", "Attack on Instance " + mapData.id, mapData.id);
    }
}
