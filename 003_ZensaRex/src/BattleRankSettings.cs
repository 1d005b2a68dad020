/*
 * Holds the tuning ranges for grading a battle (accuracy, pickups collected and reaction time),
 * with a grading curve and grade symbols. It is loaded once from the Resources asset named
 * BattleGradeSettings, not the class name, and cached in a static field.
 */
using UnityEngine;

public class BattleRankSettings : ConfigDiffObject<BattleRankSettings>
{

	public static BattleRankSettings Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = Resources.Load("BattleGradeSettings", typeof(BattleRankSettings)) as BattleRankSettings;
			}
			return _instance;
		}
	}
	
	static BattleRankSettings _instance;
	
	[Percentage]
	public float _MinAccuracyRating = 0;
	[Percentage]
	public float _MaxAccuracyRating = 0;
	
	[Percentage]
	public float _MinPickupsCollected = 0;
	[Percentage]
	public float _MaxPickupsCollected = 0;
	
	public float _BestReactionTime = 0;
	public float _WorstReactionTime = 0;
	
	public AnimationCurve _GradingCurve;
	
	public string[] _GradeSymbols = new string[0];
}
