/*
 * Header bar that shows gold, gems, level and an experience bar, with tab buttons that open the
 * main panels. Start subscribes to the game data's change events and calls each handler once with
 * the current values, so the header is filled before any change occurs. OnDestroy removes the same
 * handlers. SetActive shows or hides the header together with its linked objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareContent : MonoBehaviour {
    [SerializeField]
    private Text goldText;
    [SerializeField]
    private Text gemText;
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Text expText;
    [SerializeField]
    private Image expBar;
    [SerializeField]
    private Text title;

    [SerializeField]
    private GameObject[] activeContents;

    private GameData data;

    void Start () {
        data = GameSystem.gameData;

        data.onExpChanged += Data_onExpChanged;
        data.onGemChanged += Data_onGemChanged;
        data.onGoldChanged += Data_onGoldChanged;
        data.onLevelChanged += Data_onLevelChanged;
        data.onLevelUp += Data_onLevelUp;

        // These are called once by hand, because the events only fire on later changes.
        Data_onExpChanged (data.exp);
        Data_onGemChanged (data.gem);
        Data_onGoldChanged (data.gold);
        Data_onLevelChanged (data.level);
    }

    // The game data outlives the header, so a destroyed header takes its handlers off.
    void OnDestroy () {
        // The data field is null if the object is destroyed before Start runs, and then there is
        // nothing to remove.
        if (data != null) {
            data.onExpChanged -= Data_onExpChanged;
            data.onGemChanged -= Data_onGemChanged;
            data.onGoldChanged -= Data_onGoldChanged;
            data.onLevelChanged -= Data_onLevelChanged;
            data.onLevelUp -= Data_onLevelUp;
        }
    }

    void Data_onLevelUp () {
        // The level up is logged with the level read from the game data when the event fires.
        ThirdPartySystem.Get<GoogleAnalytics> ().LogEvent ("Leveling", "Level Up", "Level Up to " + GameSystem.gameData.level, 1);
    }

    void Data_onLevelChanged (int value) {
        levelText.text = value.ToString ();
    }

    void Data_onGoldChanged (int value) {
        goldText.text = value.ToString ();
    }

    void Data_onGemChanged (int value) {
        gemText.text = value.ToString ();
    }

    void Data_onExpChanged (int value) {
        // The maximum is looked up for the current level on every change. For example, 150 of 600
        // shows "150/600" and fills a quarter of the bar.
        int expMax = DatabaseSystem.Get<HeroDatabase> ().LevelDatabase.GetNextLevelExp (GameSystem.gameData.level);
        expText.text = string.Format ("{0}/{1}", value, expMax);
        expBar.fillAmount = value * 1f / expMax;
    }

    public void SetTitle (string title) {
        this.title.text = title;
    }

    public void ButtonTabMenu () {
        UISystem.OpenPanel<PanelMain> ();
    }

    public void ButtonTabEquipment () {
        UISystem.OpenPanel<PanelEquipment> ();
    }

    public void ButtonTabInventory () {
        UISystem.OpenPanel<PanelInventory> ();
    }

    public void ButtonTabSkill () {
        UISystem.OpenPanel<PanelSkills> ();
    }

    public void ButtonTabShop () {
        UISystem.OpenPanel<PanelShop> ();
    }

    public void SetActive (bool active) {
        gameObject.SetActive (active);
        // Each object in activeContents receives the same active state as the header.
        foreach (var item in activeContents) {
            item.SetActive (active);
        }
    }
}
