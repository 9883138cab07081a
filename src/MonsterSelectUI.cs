using static HelperSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI cho monster
/// hiển thị tên hình ảnh level và hack level của monster
/// </summary>
public class MonsterSelectUI : FactoryInstance
{
    [SerializeField]
    private Text monsterNameText;

    [SerializeField]
    private Image monsterImage;

    [SerializeField]
    private Text monsterLevelText;
    private MonsterData monsterData;
    private UITabSelectMonster tab;

    /// <summary>
    /// Must be set before Fight is used; without a tab, clicking does nothing.
    /// </summary>
    public void SetUITab(UITabSelectMonster tabSelectMonster)
    {
        this.tab = tabSelectMonster;
    }

    public void Load(MonsterData monsterData)
    {
        gameObject.SetActive(true);
        this.monsterData = monsterData;

        monsterNameText.text = monsterData.Name;
        // The level is wrapped in a rich-text colour tag, so the Text component needs rich text
        // enabled.
        monsterLevelText.text = string.Format("Lv:<color=yellow>{0}</color>",monsterData.level);

        monsterImage.sprite = monsterData.icon;
    }

    /// <summary>
    /// Gọi khi người chơi click vào để khiêu chiến
    /// </summary>
    public void Fight() 
    {
        if (tab != null)
        {
            tab.Fight(monsterData);
        }
    }

    /// <summary>
    /// Only the scale is restored on recycle; the monster data stays until the next Load replaces
    /// it.
    /// </summary>
    public override void ResetInstance()
    {
        transform.localScale = Vector3.one;
    }
}
