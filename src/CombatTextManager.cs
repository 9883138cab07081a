using UnityEngine;

/// <summary>
/// Hands out the combat text of the hero's or the monster's side.
/// </summary>
public class CombatTextManager : MonoBehaviour
{
    [SerializeField]
    private CombatText heroText;

    [SerializeField]
    private CombatText monsterText;

    public CombatText GetText(CombatTextSide side)
    {
        return side == CombatTextSide.Hero ? heroText : monsterText;
    }
}
