public enum WarriorStat
{
	ATTACK,
	HEALTH,
	ELEMENTAL_ATTACK
}
