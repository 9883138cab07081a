/*
 * Displays an item as three stacked images (icon, foreground, background); Load activates the
 * object and swaps in all three sprites, while SetActive only toggles visibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class CombatItemUI : MonoBehaviour
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Image fg;

    [SerializeField]
    private Image bg;

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void Load(Sprite iconImg, Sprite fgImg, Sprite bgImg)
    {
        SetActive(true);

        icon.sprite = iconImg;
        fg.sprite = fgImg;
        bg.sprite = bgImg;
    }
}
