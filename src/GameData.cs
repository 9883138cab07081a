/*
 * Exposes the local profile's gold, gem, level, experience and unlock fields as properties. Each
 * setter writes through to ProfileSystem.localProfile.Profile and raises a change event. The gold,
 * gem, level and exp setters invoke their events with no null check, so listeners must be attached
 * before any of them is set. Only levelUnlock and Save write the profile to storage.
 */
using UnityEngine;

public class GameData 
{
	public event OnValueChanged	onGoldChanged;
	public event OnValueChanged	onGemChanged;
	public event OnValueChanged onLevelChanged;
	public event OnValueChanged	onExpChanged;
	public event OnValueChanged	onUnlockLevelChanged;

	public event OnAction		onLevelUp;

	public int gold
	{
		get { return ProfileSystem.localProfile.Profile.gold; }
		set
		{
			ProfileSystem.localProfile.Profile.gold = value;
			onGoldChanged(ProfileSystem.localProfile.Profile.gold);
		}
	}

	public int gem
	{
		get { return ProfileSystem.localProfile.Profile.gem; }
		set
		{
			ProfileSystem.localProfile.Profile.gem = value;
			onGemChanged(ProfileSystem.localProfile.Profile.gem);
		}
	}

	public int level
	{
		get { return ProfileSystem.localProfile.Profile.level; }
		set
		{
			ProfileSystem.localProfile.Profile.level = value;
			onLevelChanged(ProfileSystem.localProfile.Profile.level);
		}
	}

	public int exp
	{
		get { return ProfileSystem.localProfile.Profile.exp; }
		set
		{
			int nextLvlExp = DatabaseSystem.Get<HeroDatabase>().LevelDatabase.GetNextLevelExp(level);
			// Reaching the threshold resets exp to 0 and drops any surplus. With a threshold of
			// 100, setting 130 gives one level up and exp 0, not 30. At most one level is gained
			// per set.
			if (value >= nextLvlExp)
			{
				ProfileSystem.localProfile.Profile.exp = 0;	
				// This goes through the level setter, so onLevelChanged fires before onLevelUp and
				// onExpChanged.
				level ++;
				onLevelUp();
			}
			else
				ProfileSystem.localProfile.Profile.exp = value;

			onExpChanged(ProfileSystem.localProfile.Profile.exp);
		}
	}

	/// <summary>
	/// Only ever rises. A lower or equal value is ignored, and a rise is saved to the profile at
	/// once and raised through onUnlockLevelChanged, which may have no listener yet.
	/// </summary>
	public int levelUnlock
	{
		get { return ProfileSystem.localProfile.Profile.unlock; }
		set
		{
			int cur = ProfileSystem.localProfile.Profile.unlock; 
			if (value > cur)
			{
				ProfileSystem.localProfile.Profile.unlock = value;
				ProfileSystem.localProfile.SaveProfile();
				if (onUnlockLevelChanged != null)
					onUnlockLevelChanged(value);
			}
		}
	}

	public GameInventory		Inventory				{ get { return ProfileSystem.localProfile.Profile.heroInventory; } }

	public void Save()
	{
		ProfileSystem.localProfile.SaveProfile();
	}
}
