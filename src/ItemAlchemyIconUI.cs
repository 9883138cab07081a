/*
 * Displays one equipment item as a selectable icon in the alchemy forge tab. LoadItem fills the
 * visuals and clears the highlight. SetCallback must give it the parent tab before OnClick, which
 * passes this icon to rootUI.SelectItem. The parent then toggles the highlight through Select and
 * UnSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemAlchemyIconUI : FactoryInstance
{
    ItemEquipmentData data;
    public ItemEquipmentData Data
    {
        get { return data; }
    }

    [SerializeField]
    private Image itemIcon;

    [SerializeField]
    private Image itemBg;

    [SerializeField]
    private Image itemFg;

    [SerializeField]
    private Text addition;

    [SerializeField]
    private GameObject selection;

    public void LoadItem(ItemEquipmentData data)
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.one;

        this.data = data;

        ItemDatabase database = DatabaseSystem.Get<ItemDatabase>();
        ItemTemplate template = database.templateDatabase.GetTemplate(data.TemplateId);
        // The border rarity comes from the number of extra options, while the icon and background
        // come from the grade.
        ItemRarityInfo rarity = database.itemUIDatabase.GetRarity(data.extraOptionCount);

        itemIcon.sprite = template.GetItemIconAtGrade(data.IGrade);
        itemFg.sprite = rarity.border;
        itemBg.sprite = database.itemUIDatabase.GetGradeIcon(data.IGrade);
        // The caption shows the upgrade level, so ILevel 3 gives "+3".
        addition.text = string.Format("+{0}", data.ILevel);

        selection.SetActive(false);
    }

    UITabAlchemyForgeItem rootUI;
    public void SetCallback(UITabAlchemyForgeItem rootUI)
    {
        this.rootUI = rootUI;
    }

    public void OnClick()
    {
        rootUI.SelectItem(this);
    }

    public void Select()
    {
        selection.SetActive(true);
    }

    public void UnSelect()
    {
        selection.SetActive(false);
    }
}
