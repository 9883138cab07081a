/*
 * Shows one material needed to craft an item: the material's grade-0 icon and an owned/required
 * count in rich text.
 */
using static HelperSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dùng để hiển thị các yêu cầu để tạo ra item
/// </summary>
public class ItemRequirementIconUI : MonoBehaviour 
{
    [SerializeField]
    private Image icon;

    [SerializeField]
    private Text require;


    private ItemTemplate template;
    public void LoadRequireItem(ItemTemplate template,int already,int require)
    {
        this.template = template;
        icon.sprite = template.GetItemIconAtGrade(0);

        string comparser = null;

        // When the requirement is met, the whole "have/need" text shares one color; when it falls
        // short, only the owned count changes color, so 3 of 5 shows "3" in the shortfall color
        // followed by "/5".
        if(already >= require)
        {
            comparser = string.Format("<color=#01ff13>{0}/{1}</color>",already,require);
        }
        else
        {
            comparser = string.Format("<color=#f64000>{0}</color><color=#01ff13>/{1}</color>", already, require);
        }
        this.require.text = comparser;
        
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
