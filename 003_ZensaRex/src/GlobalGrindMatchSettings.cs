using System;
using UnityEngine;

/// <summary>
/// How strong grind-match opponents are: a range of health and attack at level 1, picked within
/// by the difficulty (0 to 1), and growing by a fraction with each further level.
/// </summary>
public class GlobalGrindMatchSettings : SingletonAsset<GlobalGrindMatchSettings>
{
	[Serializable]
	public class MinMaxSettings
	{
		public float _MinHealth;
		public float _MaxHealth;
		public float _MinAttack;
		public float _MaxAttack;
	}

	public float _GrowthPerLevel = 0.1f;

	public static void GetOpponentStats(int zLevel, float zDifficulty, MinMaxSettings zMinMax, out float zHealth, out float zAttack)
	{
		float growth = 1f + Instance._GrowthPerLevel * Mathf.Max(zLevel - 1, 0);
		float difficulty = Mathf.Clamp01(zDifficulty);
		zHealth = (zMinMax._MinHealth + (zMinMax._MaxHealth - zMinMax._MinHealth) * difficulty) * growth;
		zAttack = (zMinMax._MinAttack + (zMinMax._MaxAttack - zMinMax._MinAttack) * difficulty) * growth;
	}
}
