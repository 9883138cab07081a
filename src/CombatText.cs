using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The text that pops over a unit in combat, coloured by its CombatTextType.
/// </summary>
public class CombatText : MonoBehaviour
{
    [SerializeField]
    private Text text;

    /// <summary>
    /// One colour per CombatTextType, in the enum's order.
    /// </summary>
    [SerializeField]
    private Color[] typeColors;

    public void SetText(string text)
    {
        SetText(text, CombatTextType.Normal);
    }

    public void SetText(string text, CombatTextType type)
    {
        this.text.text = text;
        this.text.color = typeColors[(int)type];
    }
}
