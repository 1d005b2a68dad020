/*
 * Loads the BattleData asset from Resources on first access of Instance and caches it in a static
 * field; a missing asset leaves it null, so each later access tries the load again.
 */
using UnityEngine;

public class BattleData : ConfigDiffObject<BattleData>
{
	static BattleData _instance;

	public bool _ResurrectAllWarriors;
	
	[Percentage(0,100)]
	public float _SecondChanceHealthRecoupedPercentage = 0.1f;
	
	public int _SecondChanceHardCurrencyCost = 1;
	
	public static BattleData Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = Resources.Load("BattleData", typeof(BattleData)) as BattleData;
			}
			return _instance;
		}
	}
}
