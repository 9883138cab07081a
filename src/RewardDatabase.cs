/*
 * Holds serialized reward tables: treasure chests with a gold range, a gem amount and weighted
 * item drops, plus weighted tables for how many options an item gets. Both weighted pickers draw a
 * random integer below the sum of the weights. They return the first entry whose running total
 * exceeds that number.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class ItemOptionCountChance
{
	public int 					minILevel = 0;
	public ItemOptionCount[]	optionCounts;

	public ItemOptionCount GetOptionCount()
	{
		if (optionCounts.Length == 0) return null;
		int s = 0;

		foreach (ItemOptionCount option in optionCounts)
			s += option.chance;

		// Example: chances 60, 30 and 10 give a total of 100. A draw of 75 passes 60 and falls
		// below 90, so the second entry is returned. An entry with chance 0 is never chosen.
		int r = UnityEngine.Random.Range(0, s);
		s = 0;

		foreach(ItemOptionCount option in optionCounts)
		{
			s += option.chance;
			if (r< s) return option;
		}

		return null;
	}

	public int GetMaxOptionCount()
	{
		if (optionCounts.Length == 0) return 0;

		// This is the largest count only when optionCounts is ordered by rising optionCount.
		return optionCounts[optionCounts.Length - 1].optionCount;
	}
}

[System.Serializable]
public class ItemOptionCount
{
	public int	optionCount;
	public int	chance;
}

public class RewardDatabase : BaseDatabase 
{
	[SerializeField] private TreasureChestDatabase	treasures;
	[SerializeField] private ItemGenerator			itemGenerator;

	public TreasureChestDatabase Treasures		{ get { return treasures; } }
	public ItemGenerator ItemGenerator 			{ get { return itemGenerator; } }

	public override void Init () 
	{
	}
}

public class TreasureChestDatabase : MonoBehaviour
{
	[SerializeField] List<TreasureChestData> treasures;

	public List<TreasureChestData> Treasures	{ get { return treasures; } }

	/// <summary>
	/// Linear search by treasureId; returns null when no chest matches.
	/// </summary>
	public TreasureChestData GetTreasureChest(int id)
	{
		for (int i = 0; i < treasures.Count; i ++)
		{
			if (treasures[i].treasureId == id)
			{
				return treasures[i];
			}
		}

		return null;
	}
}

[System.Serializable]
public class TreasureChestData
{
	public string 					name;
	public int 						treasureId;
	public int						minGold;
	public int 						maxGold;
	public int 						gem;
	public Sprite					chestPlaceHolderIcon;
	public int						noDropPoint;

	[SerializeField] TreasureItemChance[] 	itemchances;

	/// <summary>
	/// Integer Random.Range excludes its upper bound, so maxGold + 1 makes maxGold reachable. Each
	/// read rolls a new value.
	/// </summary>
	public int gold { get { return UnityEngine.Random.Range(minGold, maxGold + 1); } }
	public TreasureItemChance[] ItemChances { get { return itemchances; } }

	public TreasureChestData Clone()
	{
		TreasureChestData newData = new TreasureChestData();

		return newData;
	}

	public TreasureItemChance GetRandomItem()
	{
		// noDropPoint adds weight that no entry covers, so a draw landing there returns null.
		// Example: noDropPoint 50 with chances 30 and 20 gives a total of 100. Draws 0 to 29 pick
		// the first item, 30 to 49 the second, and 50 to 99 return null.
		int s = noDropPoint;

		for (int i = 0; i < itemchances.Length; i ++)
			s += itemchances[i].chance;

		int r = UnityEngine.Random.Range(0, s);
		s = 0;

		for (int i = 0; i < itemchances.Length; i ++)
		{
			s += itemchances[i].chance;
			if (r < s) 
				return itemchances[i];
		}

		return null;
	}
}

[System.Serializable]
public class TreasureItemChance
{
	public int itemId;
	public int chance;
	[SerializeField] public int 	minLevel;
	[SerializeField] public int		maxLevel;
	[SerializeField] public int		minQuantity;
	[SerializeField] public int		maxQuantity;


	public int MinLevel { get { return minLevel; } }
	public int MaxLevel { get { return maxLevel; } }
	/// <summary>
	/// Each read of level or quantity rolls a fresh value in its inclusive range.
	/// </summary>
	public int level	{ get { return UnityEngine.Random.Range(minLevel, maxLevel + 1); } }
	public int quantity	{ get { return UnityEngine.Random.Range(minQuantity, maxQuantity + 1); } }

	public TreasureItemChance Clone()
	{
		return new TreasureItemChance()
		{
			chance = chance,
			minQuantity = minQuantity,
			maxQuantity = maxQuantity,
			minLevel = minLevel,
			maxLevel = maxLevel,
			itemId = itemId
		};
	}
}
