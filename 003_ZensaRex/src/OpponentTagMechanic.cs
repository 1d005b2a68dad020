using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Which opponent warrior is in front; tagging brings another living one forward.
/// </summary>
public class OpponentTagMechanic : TagMechanic
{
	static OpponentTagMechanic _instance;
	public static OpponentTagMechanic Instance
	{
		get { return _instance ?? (_instance = (OpponentTagMechanic)GetMechanic("OpponentTagMechanic") ?? new UnityEngine.GameObject("OpponentTagMechanic").AddComponent<OpponentTagMechanic>()); }
	}

	public event Action TagoutComplete;

	public int WarriorIndex
	{
		get { return RuntimeWarriorStats.Instance.OpponentWarriorIndex; }
	}

	public IEnumerable<int> LivingOpponentIndices
	{
		get
		{
			List<RuntimeWarriorStats.WarriorState> opponents = RuntimeWarriorStats.Instance.GetWarriors(WarriorType.Opponent);
			return Enumerable.Range(0, opponents.Count).Where(i => opponents[i].Health > 0).ToList();
		}
	}

	/// <summary>
	/// Brings opponent zIndex to the front, its special becoming the opponent turn's special, then
	/// says the tag is done.
	/// </summary>
	public void TriggerTag(int zIndex)
	{
		RuntimeWarriorStats.Instance.OpponentWarriorIndex = zIndex;
		if (OpponentAttackMechanic.Instance != null)
		{
			OpponentAttackMechanic.Instance._Settings._EnemySpecial = FightInfo.OpponentWarriors[zIndex]._OpponentFightSettings._Special;
		}
		if (TagoutComplete != null)
		{
			TagoutComplete();
		}
	}

	protected override void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}
