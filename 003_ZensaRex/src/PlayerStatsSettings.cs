public class PlayerStatsSettings : SingletonAsset<PlayerStatsSettings>
{
	/// <summary>
	/// How many strengths a warrior skill has, the first being 1.
	/// </summary>
	public int _WarriorSkillStrengthLevels = 5;
}
