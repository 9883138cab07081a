/*
 * Keeps the player's profile as JSON in PlayerPrefs under one fixed key. InitProfile parses the
 * stored string, or starts a fresh profile when none exists. SaveProfile serializes the profile
 * and writes it back. A fresh LocalUserProfile starts at level 1, unlock 1, no currency and an
 * empty inventory.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LocalProfile : ProfileFactory<LocalUserProfile> 
{
	string key = "__LOCAL__";

	public override void InitProfile ()
	{
		var json = PlayerPrefs.GetString(key, string.Empty);
		if (!string.IsNullOrEmpty(json))
			profile = ProfileFromJSON(json);
		else
			profile = new LocalUserProfile();
	}

	public override LocalUserProfile ProfileFromJSON (string JSON)
	{
		return JsonUtility.FromJson<LocalUserProfile>(JSON);
	}

	public override void SaveProfile ()
	{
		// JsonUtility serializes the public fields, so the nested inventory is stored inside the
		// same string.
		var json = JsonUtility.ToJson(profile);

		PlayerPrefs.SetString(key, json);
		PlayerPrefs.Save();
	}
}

[System.Serializable]
public class LocalUserProfile : UserProfile
{
	public string name;
	public int level;
	public int exp;
	public int gold;
	public int gem;
	public int unlock;
	public GameInventory	heroInventory;

	public LocalUserProfile()
	{
		level = 1;
		exp = 0;
		gold = 0;
		gem = 0;
		unlock = 1;
		heroInventory = new GameInventory();
	}
}

[System.Serializable]
public class HeroItemEquipment
{
	public ItemEquipmentData		head;
	public ItemEquipmentData		armor;
	public ItemEquipmentData		shield;
	public ItemEquipmentData		amulet;
	public ItemEquipmentData		leftRing;
	public ItemEquipmentData		rightRing;
	public ItemEquipmentData		weapon;
	public ItemEquipmentData		charm;

	public ItemEquipmentData[]		equipItems;
	public List<ItemStackableData>	miscItems;
}
