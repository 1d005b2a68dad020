using System;
using UnityEngine;

/// <summary>
/// A gate on a map's quest: it follows the node _ParentId and opens when any of its GateData
/// conditions is met. Opening it takes the gold its met gold conditions ask and awards the gate's
/// gems, else coins, else social currency.
/// </summary>
public class GateQuestNodeData : ScriptableObject
{
	[Serializable]
	public class QuestData
	{
		public int _MapIndex;

		public int CurrentMapIndex
		{
			get { return _MapIndex; }
		}
	}

	public int _Id;
	public int _ParentId;
	public QuestData _QuestData = new QuestData();
	public MapLocation.StoryBookTrigger _StoryTrigger = new MapLocation.StoryBookTrigger();

	public TranslatableString _EventName = new TranslatableString();
	public TranslatableString _Description = new TranslatableString();
	public TranslatableString _AwardMessage = new TranslatableString();

	public int _AwardedGems;
	public int _AwardedCoins;
	public int _AwardedSocial;

	/// <summary>
	/// The indices of the gate's conditions in GateData.
	/// </summary>
	public int[] _Conditions = new int[0];

	public bool AnyConditionMet()
	{
		return Array.Exists(_Conditions, index => GateData.Instance._GateConditions[index].ConditionMet);
	}

	/// <summary>
	/// Takes the gold of each met gold condition.
	/// </summary>
	public void CompleteCriteria()
	{
		foreach (int index in _Conditions)
		{
			GateData.GateCondition condition = GateData.Instance._GateConditions[index];
			if (condition._Type == GateData.GateCondition.Type.Gold && condition.ConditionMet)
			{
				PlayerStats.Instance.AddCoins(-condition._GoldNeeded, "gate_unlock_cost", "map_" + _QuestData.CurrentMapIndex + "_" + _Id);
			}
		}
	}
}
