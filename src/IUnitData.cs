/// <summary>
/// Read-only integer combat stats of a unit: damage range, attack speed and rating, HP, evasion and
/// defense, and the critical, double turn, reflect, reduce, block, life steal and recovery values.
/// </summary>
public interface IUnitData{
	int MinDamage {get;}
	int MaxDamage {get;}
	int AttackSpeed {get;}
	int AttackRating {get;}
	int Hp {get;}
	int Evasion {get;}
	int Defense {get;}
	int CriticalChance {get;}
	int DoubleTurnChance {get;}
	int DamageReflectPoint {get;}
	int DamageReflectPercent{get;}
	int DamageReducePoint {get;}
	int BlockChance {get;}
	int BlockEffectChance {get;}
	int LifeStealPercent {get;}
	int HpRecoveryPoint {get;}
	int HpRecoveryPercent {get;}
}
