using System;

/// <summary>
/// The skills a warrior can learn as it ranks up: each choice leads on to its branches.
/// </summary>
public class WarriorSkillTree : SingletonAsset<WarriorSkillTree>
{
	[Serializable]
	public class WarriorChoice
	{
		public string _Skill;
		public WarriorChoice[] _Branches = new WarriorChoice[0];
	}

	public WarriorChoice[] _InitialChoices = new WarriorChoice[0];
}
