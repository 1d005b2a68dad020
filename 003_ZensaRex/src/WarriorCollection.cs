using System;

public class WarriorCollection
{
	/// <summary>
	/// The army's collectible warrior stats with this Id; null when there is none.
	/// </summary>
	public static CollectibleWarriorStats GetWarriorStats(string zId)
	{
		return ArmyReference.Army._AllCollectibleWarriors.Find(stats => stats != null && stats.Id == zId);
	}

	/// <summary>
	/// A grade of armour, known by its unique key; the army lists them from weakest to strongest.
	/// </summary>
	[Serializable]
	public class ArmourLevel
	{
		public string _UniqueKey;
		public float _DamageReduction;

		/// <summary>
		/// Names an armour level of the army by its key.
		/// </summary>
		[Serializable]
		public class ArmourLevelReference
		{
			public string _Key;

			public ArmourLevel Level
			{
				get { return ArmyReference.Army.GetArmourLevel(_Key); }
			}
		}
	}

	/// <summary>
	/// An equipment piece's material settings, named where the metal or standard materials are kept.
	/// </summary>
	[Serializable]
	public class MaterialData
	{
	}
}
