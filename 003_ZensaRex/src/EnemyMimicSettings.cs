/*
 * Loads its own mechanic plus the enemy special tied to each player warrior's tactic; setup does
 * nothing.
 */
using UnityEngine;

public class EnemyMimicSettings : EnemySpecialSetting
{
	public override void LoadMechanic()
	{
		base.LoadMechanic();
		
		for(int i = 0; i < FightInfo.YourWarriors.Count; i++)
		{
			// Random tactics are resolved per warrior index through the LocalRandom mechanic.
			if(FightInfo.YourWarriors[i].GetTactic() == Tactic.Random)
			{
				EnemySpecialSetting se = TacticsData.Instance.GetTacticData(((LocalRandom)Mechanic.GetMechanic("LocalRandom")).GetTactic(i))._EnemySpecialSetting;
				se.LoadMechanic();
			}
			else
			{		
				EnemySpecialSetting se = TacticsData.Instance.GetTacticData(FightInfo.YourWarriors[i].GetTactic())._EnemySpecialSetting;
				se.LoadMechanic();
			}
		}
	}
	
	public override void SetupMechanicWithSettings(float specialLevel)
	{}
}
