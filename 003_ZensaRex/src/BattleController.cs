using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Runs a fight: queued mechanics become active one at a time, in the order queued, each started
/// when it becomes active and replaced by the next when it finishes.
/// </summary>
public class BattleController : SceneSingleton<BattleController>
{
	[Serializable]
	public class BattlePointsData
	{
		public int _BattlePoints;
	}

	readonly List<Mechanic> _queue = new List<Mechanic>();
	/// <summary>
	/// The mechanics whose lasting effects (poisons, heals, buffs) run on at each opponent turn.
	/// </summary>
	readonly List<Mechanic> _effects = new List<Mechanic>();
	/// <summary>
	/// The tactics of the player's warriors in this fight.
	/// </summary>
	List<TacticType> _tactics = new List<TacticType>();

	public Mechanic ActiveMechanic { get; private set; }

	public bool FightWon { get; set; }

	/// <summary>
	/// No fight is under way.
	/// </summary>
	public bool NotFighting { get; set; }

	/// <summary>
	/// Whose turn it is.
	/// </summary>
	public WarriorType TurnWarriorType { get; set; }

	/// <summary>
	/// The hit being made will kill the player's last standing warrior.
	/// </summary>
	public bool AboutToLose { get; set; }

	/// <summary>
	/// The server's account of the last player-versus-player fight.
	/// </summary>
	public ZensaRex.Warriors.PVPFightResponseDTO _PVPResponse = new ZensaRex.Warriors.PVPFightResponseDTO();

	/// <summary>
	/// The active mechanic's name; empty between mechanics.
	/// </summary>
	public string CurrentMechanic
	{
		get { return ActiveMechanic != null ? ActiveMechanic.MechanicName : string.Empty; }
	}

	/// <summary>
	/// Begins the fight that FightInfo describes: loads its mechanics (the player's warriors' tactics
	/// and the opponents' specials) and queues the opponent's turn, which starts with the special of
	/// the opponent in front.
	/// </summary>
	public void StartBattle()
	{
		FightStats.Reset();
		RuntimeWarriorStats.Instance.SetUpFight();
		_queue.Clear();
		_effects.Clear();
		ActiveMechanic = null;
		FightWon = false;
		AboutToLose = false;
		NotFighting = false;

		_tactics = FightInfo.YourWarriors.Where(warrior => warrior.GetTactic() != Tactic.None).Select(warrior => TacticsData.Instance.GetTacticData(warrior.GetTactic())._TacticType).Distinct().ToList();
		_tactics.ForEach(tactic => tactic.LoadTactic());
		foreach (SpecialSettings special in FightInfo.OpponentWarriors.Select(opponent => opponent._OpponentFightSettings._Special).Where(special => special != null && special._EnemySpecial != null))
		{
			special._EnemySpecial.LoadMechanic();
		}
		OpponentAttackMechanic.Instance._Settings._EnemySpecial = FightInfo.OpponentWarriors[0]._OpponentFightSettings._Special;
		QueueMechanic(OpponentAttackMechanic.Instance);
		_tactics.ForEach(tactic => tactic.Reset());
	}

	/// <summary>
	/// Gives the player the coins collected in the fight, and the winnings of a won one, and saves.
	/// </summary>
	public void ApplyStats()
	{
		int coins = FightStats.IntCoins + (FightWon ? (int)FightStats.WinningCoins : 0);
		PlayerStats.Instance.AddCoins(coins, "fight", FightInfo.FightId, false);
		SaveGame.Instance.SaveAllGameData();
	}

	/// <summary>
	/// The second chance, for the gems BattleData asks: the player's fallen warriors (all of them, or
	/// the one in front, as BattleData says) come back with a share of their health. False, and
	/// nothing changed, when the player hasn't the gems.
	/// </summary>
	public bool GoldenHeart()
	{
		BattleData settings = BattleData.Instance;
		if (PlayerStats.Instance.Gems < settings._SecondChanceHardCurrencyCost)
		{
			return false;
		}
		PlayerStats.Instance.AddGems(-settings._SecondChanceHardCurrencyCost, "second_chance", FightInfo.FightId, false);
		List<RuntimeWarriorStats.WarriorState> revived = settings._ResurrectAllWarriors
			? RuntimeWarriorStats.Instance.GetWarriors(WarriorType.Local)
			: new List<RuntimeWarriorStats.WarriorState> { RuntimeWarriorStats.Instance.GetActive(WarriorType.Local) };
		foreach (RuntimeWarriorStats.WarriorState warrior in revived.FindAll(w => w.Health <= 0f))
		{
			warrior.Health = warrior.MaxHealth * settings._SecondChanceHealthRecoupedPercentage;
		}
		AboutToLose = false;
		return true;
	}

	/// <summary>
	/// Goes on with the fight after it was held, as for the second chance.
	/// </summary>
	public void ContinueBattle()
	{
		NotFighting = false;
	}

	/// <summary>
	/// Leaves the fight unfinished: it is lost and its mechanics forgotten.
	/// </summary>
	public void QuitBattle()
	{
		_queue.Clear();
		ActiveMechanic = null;
		FightWon = false;
		NotFighting = true;
	}

	public void QueueMechanic(Mechanic zMechanic)
	{
		_queue.Add(zMechanic);
	}

	public void AddEffect(Mechanic zMechanic)
	{
		if (!_effects.Contains(zMechanic))
		{
			_effects.Add(zMechanic);
		}
	}

	public void RemoveEffect(Mechanic zMechanic)
	{
		_effects.Remove(zMechanic);
	}

	/// <summary>
	/// The active mechanic calls this when its turn is over; the next queued one becomes active.
	/// </summary>
	public void MechanicFinished(Mechanic zMechanic)
	{
		if (ActiveMechanic == zMechanic)
		{
			ActiveMechanic = null;
		}
	}

	void Update()
	{
		if (ActiveMechanic == null && _queue.Count > 0)
		{
			ActiveMechanic = _queue[0];
			_queue.RemoveAt(0);
			foreach (TacticType tactic in _tactics.Where(tactic => tactic.Active))
			{
				tactic.MechanicAboutToStart(ActiveMechanic.MechanicName);
			}
			if (ActiveMechanic is OpponentAttackMechanic)
			{
				_effects.ToList().ForEach(effect => effect.TurnPassed());
			}
			ActiveMechanic.StartMechanic();
		}
	}
}
