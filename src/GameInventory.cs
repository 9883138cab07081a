/*
 * Holds the hero inventory that is serialized inside the profile: eight equipped slots, a list of
 * unequipped equipment and a list of stackable misc items. Adding misc items tops up existing
 * stacks of the same template before storing any leftover as a new entry. Removing misc items
 * consumes matching stacks in list order. ReplaceEquipItem moves an item from the list into the
 * slot chosen by its template's typeId and returns the previous occupant to the list. Unload does
 * the reverse.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameInventory
{

	public ItemEquipmentData		head;
	public ItemEquipmentData		armor;
	public ItemEquipmentData		shield;
	public ItemEquipmentData		amulet;
	public ItemEquipmentData		leftRing;
	public ItemEquipmentData		rightRing;
	public ItemEquipmentData		weapon;
	public ItemEquipmentData		charm;
	public List<ItemEquipmentData>	equipItems;
	public List<ItemStackableData>	miscItems;

	public GameInventory()
	{
		equipItems = new List<ItemEquipmentData>();
		miscItems = new List<ItemStackableData>();
	}

	public void AddMiscItem(ItemStackableData item)
	{
		// AddQuantity's return value is taken as the amount still left over. Each matching stack
		// is tried in turn until nothing remains.
		int remainingQuantity = item.quantity;

		for (int i = 0; i < miscItems.Count; i ++)
		{
			if (miscItems[i].TemplateId == item.TemplateId)
			{
				var invItem = miscItems[i];
				remainingQuantity = invItem.AddQuantity(remainingQuantity);
				if (remainingQuantity == 0)
					break;
			}
		}

		if (remainingQuantity > 0)
		{
			// The passed object itself becomes the new stack, with its quantity cut to the
			// leftover amount.
			item.quantity = remainingQuantity;
			miscItems.Add(item);
		}
	}

	public void AddEquipItem(ItemEquipmentData item)
	{
		equipItems.Add(item);
	}

	public bool ReplaceEquipItem(ItemEquipmentData item)
	{
		ItemTemplate t = DatabaseSystem.Get<ItemDatabase>().templateDatabase.GetTemplate(item.TemplateId);
		bool replaced = false;

		// Type ids 1 to 7 select weapon, shield, head, armor, amulet, ring and charm. Any other id
		// changes nothing and returns false without saving.
		switch (t.typeId)
		{
		case 1:
			equipItems.Remove(item);
			if (!ItemEquipmentData.isNull(weapon)) equipItems.Add(weapon);
			weapon = item;
			replaced = true;
			break;

		case 2:
			equipItems.Remove(item);
			if (!ItemEquipmentData.isNull(shield)) equipItems.Add(shield);
			shield = item;
			replaced = true;
			break;
		
		case 3:
			equipItems.Remove(item);
			if (!ItemEquipmentData.isNull(head)) equipItems.Add(head);
			head = item;
			replaced = true;
			break;
		
		case 4:
			equipItems.Remove(item);
			if (!ItemEquipmentData.isNull(armor)) equipItems.Add(armor);
			armor = item;
			replaced = true;
			break;
		
		case 5:
			equipItems.Remove(item);
			if (!ItemEquipmentData.isNull(amulet)) equipItems.Add(amulet);
			amulet = item;
			replaced = true;
			break;
		
		case 6:
			equipItems.Remove(item);
			// A ring fills the right slot while it is empty. After that, each new ring goes to the
			// left slot, and any ring already there is moved back to the list.
			if (ItemEquipmentData.isNull(rightRing)) rightRing = item;
			else
			{
				if (!ItemEquipmentData.isNull(leftRing)) equipItems.Add(leftRing);
				leftRing = item;
			}

			replaced = true;
			break;

		case 7:
			equipItems.Remove(item);
			if (!ItemEquipmentData.isNull(charm)) equipItems.Add(charm);
			charm = item;
			replaced = true;
			break;
		}

		// Each successful swap saves the whole profile through GameData.
		if (replaced)
		{
			GameSystem.gameData.Save();
		}

		return replaced;
	}

	public int GetStat(int statId)
	{
		int total = 0;

		if (!ItemEquipmentData.isNull(head)) total += head.GetTotalProperties(statId);

		if (!ItemEquipmentData.isNull(weapon)) total += weapon.GetTotalProperties(statId);

		if (!ItemEquipmentData.isNull(shield)) total += shield.GetTotalProperties(statId);

		if (!ItemEquipmentData.isNull(armor)) total += armor.GetTotalProperties(statId);

		if (!ItemEquipmentData.isNull(amulet)) total += amulet.GetTotalProperties(statId);

		if (!ItemEquipmentData.isNull(leftRing)) total += leftRing.GetTotalProperties(statId);

		if (!ItemEquipmentData.isNull(rightRing)) total += rightRing.GetTotalProperties(statId);

		if (!ItemEquipmentData.isNull(charm)) total += charm.GetTotalProperties(statId);

		return total;
	}

	public bool RemoveInventoryItem(ItemData data)
	{
		// Anything that is not equipment is tried against the misc list as an ItemStackableData.
		if (data is ItemEquipmentData)
		{
			return equipItems.Remove(data as ItemEquipmentData);
		}
		else
		{
			return miscItems.Remove(data as ItemStackableData);
		}
	}

	public int GetCountOfMiscItemWithId(int templateId)
	{
		int count = 0;

		for (int i = 0; i < miscItems.Count; i ++)
		{
			if (miscItems[i].TemplateId == templateId)
			{
				count += miscItems[i].quantity;
			}
		}

		return count;
	}

	public void RemoveMiscItem(int templateId, int count)
	{
		for (int i = 0; i < miscItems.Count; i ++)
		{
			if (miscItems[i].TemplateId == templateId)
			{
				// Example: matching stacks of 5 and 4 with count 7. The first stack is removed
				// (count 2) and i steps back so the next stack is not skipped; the second stack
				// drops to 2. If count exceeds the total, every matching stack is removed.
				if (count >= miscItems[i].quantity)
				{
					count -= miscItems[i].quantity;
					miscItems.RemoveAt(i);
					i --;
				}
				else
				{
					miscItems[i].quantity -= count;
					count = 0;
				}

				if (count == 0)
					break;
			}
		}
	}

	/// <summary>
	/// Slots are matched by reference, so only the exact stored object is moved back to the list.
	/// Nothing is saved here.
	/// </summary>
	public void Unload(ItemEquipmentData item)
	{
		if (ReferenceEquals(head, item))
		{
			equipItems.Add(head);
			head = null;
		}

		if (ReferenceEquals(armor, item))
		{
			equipItems.Add(armor);
			armor = null;
		}

		if (ReferenceEquals(weapon, item))
		{
			equipItems.Add(weapon);
			weapon = null;
		}

		if (ReferenceEquals(amulet, item))
		{
			equipItems.Add(amulet);
			amulet = null;
		}

		if (ReferenceEquals(leftRing, item))
		{
			equipItems.Add(leftRing);
			leftRing = null;
		}

		if (ReferenceEquals(rightRing, item))
		{
			equipItems.Add(rightRing);
			rightRing = null;
		}

		if (ReferenceEquals(shield, item))
		{
			equipItems.Add(shield);
			shield = null;
		}

		if (ReferenceEquals(charm, item))
		{
			equipItems.Add(charm);
			charm = null;
		}
	}
}
