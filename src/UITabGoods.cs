/*
 * Goods tab that, when opened, builds one entry per sell item from the item shop database and
 * hides the detail view. Each entry is given that detail view through Load.
 */
using UnityEngine;

public class UITabGoods : sTab
{
    [SerializeField]
    private ItemSellableUIFactory itemFactory;

    [SerializeField]
    private GameObject highlightObj;

    [SerializeField]
    private Transform root;

    [SerializeField]
    private PanelShopTabItemInfo tabItemInfo;

    /// <summary>
    /// The factory is initialised here, before Open uses it.
    /// </summary>
    public override void Init()
    {
        base.Init();
        itemFactory.Init();
    }

    public override void Open()
    {
        base.Open();
        LoadAllItems();
        tabItemInfo.gameObject.SetActive(false);
    }

    public void LoadAllItems()
    {
        itemFactory.ClearAll();
        var database = DatabaseSystem.Get<ItemDatabase>();
        var sellItems = database.itemShopDatabase.sellItems;

        foreach (var sellItem in sellItems)
        {
            var ui = itemFactory.GetInstance(root);
            ui.Load(sellItem, tabItemInfo);
        }
    }
}
