/// <summary>
/// Plain enums for inventory and item UI modes, combat text side and kind, and sound playback mode.
/// </summary>
public enum InventoryMode{
	Items,
	Misc
}

public enum ItemUIOpenMode{
	Inventory,
	Equipment
}

public enum CombatTextSide{
	Hero,
	Monster
}

public enum CombatTextType{
	Normal,
	Damage,
	Missed,
	Block,
	HPRegen,
	Critical,
	Reduce
}

public enum SoundPlayingMode{
	OneShot,
	Looping
}
