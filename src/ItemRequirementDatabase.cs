/*
 * Cost tables for enhancing and upgrading items, keyed by item type id. Enhance costs grow
 * linearly with level, upgrade costs are read per grade from an array, and the database component
 * returns the first table whose typeId matches, or null.
 */
using UnityEngine;


[System.Serializable]
public class ItemEnhanceRequirement {
    public int typeId;
    [SerializeField] int baseGold;
    [SerializeField] int goldPerLevel;
    public Requirement[] requirements;

    [System.Serializable]
    public class Requirement {
        public int stackableId;
        [SerializeField]int baseStack;
        [SerializeField]int stackPerlevel;

        public int GetRequireStack(int level) {
            return baseStack + (level - 1) * stackPerlevel;
        }
    }

    /// <summary>
    /// Level 1 costs baseGold and each further level adds goldPerLevel: base 100, step 20, level 5
    /// gives 100 + 4 * 20 = 180. Stack requirements follow the same formula.
    /// </summary>
    public int GetRequireGold(int level) {
        return baseGold + (level - 1) * goldPerLevel;
    }
}

[System.Serializable]
public class ItemUpgradeRequirement {
    public string name;
    public int typeId;
    [SerializeField] Requirement[] requirements;

    [System.Serializable]
    public class Requirement {
        
        public int goldCost;
        public ItemInfo[] requires;

        [System.Serializable]
        public class ItemInfo {
            public int id;
            public int stack;
        }
    }

    /// <summary>
    /// Grades start at 1, so grade 1 reads index 0; a grade outside 1 to the array length throws.
    /// </summary>
    public Requirement GetRequirement(int grade) {
        return requirements[grade-1];
    }
}

public class ItemRequirementDatabase : MonoBehaviour {
    [SerializeField] private ItemEnhanceRequirement[] enhancedRequirements;
    [SerializeField] private ItemUpgradeRequirement[] upgradeRequirements;

    public ItemEnhanceRequirement GetItemEnhanceRequirement(int typeId) {
        foreach(ItemEnhanceRequirement requirement in enhancedRequirements) {
            if (requirement.typeId == typeId) {
                return requirement;
            }
        }
        return null;
    }

    public ItemUpgradeRequirement GetItemUpgradeRequirement(int typeId) {
        foreach (ItemUpgradeRequirement requirement in upgradeRequirements) {
            if (requirement.typeId == typeId) {
                return requirement;
            }
        }
        return null;
    }
}
