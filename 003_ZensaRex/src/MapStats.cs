using System;

/// <summary>
/// Stats that the maps set for their fights.
/// </summary>
public class MapStats
{
	[Serializable]
	public class OpponentStats
	{
		public float _Health;
		public float _PhysicalAttack;
		public float _ElementalAttack;

		public float TotalAttack
		{
			get { return _PhysicalAttack + _ElementalAttack; }
		}
	}

	/// <summary>
	/// How many hearts can be collected in a fight.
	/// </summary>
	[Serializable]
	public class HeartCollectionSetup
	{
		public int _Hearts;
	}
}
