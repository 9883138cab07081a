/*
 * Shows one adventure map entry (name, thumbnail, level range) and, when picked, switches
 * PanelAdventure to tab 1 and hands that tab the stored map. Load must run before OpenMapData,
 * because mapData is only set there.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdventureMapSelectUI : FactoryInstance
{
    [SerializeField]
    private Image background;

    [SerializeField]
    private Text levelRequirement;

    [SerializeField]
    private Text mapName;

    AdventureMapData mapData;
    public void Load(AdventureMapData mapData)
    {
        gameObject.SetActive(true);
        
        this.mapData = mapData;

        mapName.text = mapData.name;
        background.sprite = mapData.miniImg;
        // With minLevelRequire 5 and maxLevelRequire 10 this reads "Level: 5-10".
        levelRequirement.text = string.Format("Level: {0}-{1}", mapData.minLevelRequire, mapData.maxLevelRequire);
    }

    public override void ResetInstance()
    {
        transform.localScale = Vector3.one;
    }

    public void OpenMapData()
    {
        PanelAdventure panel = UISystem.GetPanel<PanelAdventure>();
        panel.OpenTab(1);

        panel.GetTab<UITabSelectMonster>(1).Load(mapData);
    }
}
