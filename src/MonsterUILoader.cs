/*
 * Displays a monster's icon and its level as a plain number and keeps the monster data it was
 * given; SetActive toggles the whole GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterUILoader:MonoBehaviour
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text level;

    private MonsterData monsterData;

    public void Load(MonsterData monsterData)
    {
        this.monsterData = monsterData;
        icon.sprite = monsterData.icon;
        level.text = monsterData.level.ToString();
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
