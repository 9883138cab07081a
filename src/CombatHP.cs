using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A unit's HP bar in combat: a fill amount and an "hp/max" text.
/// </summary>
public class CombatHP : MonoBehaviour
{
    [SerializeField]
    private Image fill;

    [SerializeField]
    private Text hpText;

    private int maxHp;

    public void Load(int maxHp)
    {
        this.maxHp = maxHp;
        UpdateValue(maxHp);
    }

    public void UpdateValue(int hp)
    {
        fill.fillAmount = hp * 1f / maxHp;
        hpText.text = string.Format("{0}/{1}", hp, maxHp);
    }
}
