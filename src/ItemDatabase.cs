/*
 * Groups the item sub-databases assigned in the inspector and exposes each through a read-only
 * property. Init is empty, so nothing here needs setup when DatabaseSystem starts. Callers reach
 * the sub-databases through DatabaseSystem.Get<ItemDatabase>(), as ItemStackableData does for
 * templates.
 */
using UnityEngine;


public class ItemDatabase : BaseDatabase {
    [SerializeField] protected ItemTemplateDatabase template;
    [SerializeField] protected ItemTypeDatabase type;
    [SerializeField] protected ItemStatDatabase stat;
    [SerializeField] protected ItemUIDatabase itemUI;
    [SerializeField] protected ItemShopDatabase itemShop;
    [SerializeField] private ItemRequirementDatabase itemRequirement;

    public ItemTemplateDatabase templateDatabase { get { return template; } }
    public ItemTypeDatabase typeDatabase { get { return type; } }
    public ItemStatDatabase statDatabase { get { return stat; } }
    public ItemUIDatabase itemUIDatabase { get { return itemUI; } }
    public ItemShopDatabase itemShopDatabase { get { return itemShop; } }
    public ItemRequirementDatabase itemRequirementDatabase { get { return itemRequirement; } }

    [Header("Test mode")]
    [SerializeField] private Sprite itemIcon;

    public override void Init() {
    }
}
