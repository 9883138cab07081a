using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes equipment: forges new items from a template, and grows them when they are enhanced or
/// upgraded. Chances and point budgets come from the serialized tables.
/// </summary>
public class ItemGenerator : MonoBehaviour
{
    /// <summary>
    /// Extra option count tables in rising minILevel order; an item uses the last one its level
    /// reaches.
    /// </summary>
    [SerializeField] private ItemOptionCountChance[] optionCountChances;

    /// <summary>
    /// The stat ids that an extra option can take.
    /// </summary>
    [SerializeField] private int[] optionStats;

    /// <summary>
    /// The extra options' point budget: basePoint plus pointPerLevel per item level, raised by
    /// luckRate per mille.
    /// </summary>
    [SerializeField] private int basePoint;
    [SerializeField] private int pointPerLevel;

    /// <summary>
    /// Chance out of 100 that an upgrade adds one extra option.
    /// </summary>
    [SerializeField] private int upgradeOptionChance;

    /// <summary>
    /// itemLevel runs from 1 to 55 across grades of ten levels: 23 gives grade 3, level 3. Each base
    /// stat of the template gets one roll per item level, in the template's order.
    /// </summary>
    public ItemEquipmentData ForgeItem(int templateId, int itemLevel, int luckRate)
    {
        ItemTemplate template = DatabaseSystem.Get<ItemDatabase>().templateDatabase.GetTemplate(templateId);
        int grade = (itemLevel - 1) / 10 + 1;

        ItemPropertyValue[] baseProperties = new ItemPropertyValue[template.baseStats.Length];
        for (int i = 0; i < baseProperties.Length; i++)
        {
            int value = 0;
            for (int k = 0; k < itemLevel; k++)
            {
                value += RollStat(template.baseStats[i]);
            }
            baseProperties[i] = new ItemPropertyValue(template.baseStats[i].statId, value);
        }

        List<ItemPropertyValue> extras = new List<ItemPropertyValue>();
        ItemOptionCount optionCount = GetOptionCountChance(itemLevel).GetOptionCount();
        int count = optionCount == null ? 0 : optionCount.optionCount;
        for (int i = 0; i < count; i++)
        {
            AddExtraOption(extras, GetBudget(itemLevel, luckRate) / count);
        }

        return new ItemEquipmentData.Builder().CreateItem()
            .SetTemplateId(templateId)
            .SetItemGrade(grade)
            .SetItemLevel(itemLevel - (grade - 1) * 10)
            .SetBaseProperties(baseProperties)
            .SetExtraProperties(extras.ToArray())
            .Build();
    }

    public void EnhanceItem(ItemEquipmentData item)
    {
        item.ilevel++;
        GrowBaseProperties(item);
    }

    /// <summary>
    /// The next grade starts again at level 1, and may bring a new extra option while the item has
    /// fewer than its option table allows.
    /// </summary>
    public void UpgradeItem(ItemEquipmentData item)
    {
        item.iGrade++;
        item.ilevel = 1;
        GrowBaseProperties(item);

        int itemLevel = (item.IGrade - 1) * 10 + item.ILevel;
        if (item.extraOptionCount < GetOptionCountChance(itemLevel).GetMaxOptionCount() && Random.Range(0, 100) < upgradeOptionChance)
        {
            List<ItemPropertyValue> extras = new List<ItemPropertyValue>();
            if (item.hasExtraProperty())
            {
                extras.AddRange(item.extraPs);
            }
            AddExtraOption(extras, GetBudget(itemLevel, 0));
            item.extraPs = extras.ToArray();
        }
    }

    private void GrowBaseProperties(ItemEquipmentData item)
    {
        ItemTemplate template = DatabaseSystem.Get<ItemDatabase>().templateDatabase.GetTemplate(item.TemplateId);
        for (int i = 0; i < item.basePs.Length; i++)
        {
            item.basePs[i].value += RollStat(template.baseStats[i]);
        }
    }

    private int RollStat(TemplateStat stat)
    {
        return Random.Range(stat.minPerLevel, stat.maxPerLevel + 1);
    }

    private int GetBudget(int itemLevel, int luckRate)
    {
        return (basePoint + pointPerLevel * itemLevel) * (1000 + luckRate) / 1000;
    }

    private ItemOptionCountChance GetOptionCountChance(int itemLevel)
    {
        ItemOptionCountChance chance = optionCountChances[0];
        foreach (ItemOptionCountChance c in optionCountChances)
        {
            if (c.minILevel <= itemLevel)
            {
                chance = c;
            }
        }
        return chance;
    }

    /// <summary>
    /// Adds one option on a stat the item does not have yet, its amount bought with points.
    /// </summary>
    private void AddExtraOption(List<ItemPropertyValue> extras, int points)
    {
        List<int> free = new List<int>(optionStats);
        foreach (ItemPropertyValue extra in extras)
        {
            free.Remove(extra.propertyId);
        }
        if (free.Count == 0)
        {
            return;
        }

        int statId = free[Random.Range(0, free.Count)];
        int amountUse;
        int amount = DatabaseSystem.Get<ItemDatabase>().statDatabase.GetStat(statId).GetStatAmountByValue(points, out amountUse);
        extras.Add(new ItemPropertyValue(statId, amount));
    }
}
