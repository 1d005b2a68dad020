using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One step of a fight (a strike, a special, a consumable), on its own game object named after it.
/// Queued mechanics wait in the battle's priority queue and become active one at a time: the
/// battle starts the active one, which ends its turn with FinishedMechanic.
/// </summary>
public class Mechanic : MonoBehaviour
{
	public virtual string MechanicName
	{
		get { return gameObject.name; }
	}

	/// <summary>
	/// The mechanic on the game object of that name, active or not; null when there is none.
	/// </summary>
	public static Mechanic GetMechanic(string zName)
	{
		return Array.Find((Mechanic[])Resources.FindObjectsOfTypeAll(typeof(Mechanic)), mechanic => mechanic.gameObject.name == zName && mechanic.gameObject.activeInHierarchy);
	}

	public static bool DoesMechanicExist(string zName)
	{
		return GetMechanic(zName) != null;
	}

	protected virtual void Awake()
	{
	}

	protected virtual void OnDestroy()
	{
	}

	public void PriorityQueue()
	{
		BattleController.Instance.QueueMechanic(this);
	}

	/// <summary>
	/// Runs the mechanic's turn: a special applies its effect to the warriors and ends its turn at
	/// once; a mechanic whose turn lasts until something (its timeline's events) calls
	/// FinishedMechanic overrides it.
	/// </summary>
	public virtual void StartMechanic()
	{
		Apply();
		FinishedMechanic();
	}

	/// <summary>
	/// What the special does to the warriors, as its fields say.
	/// </summary>
	protected virtual void Apply()
	{
	}

	int _turnsLeft;

	/// <summary>
	/// The opponent turns that the mechanic's lasting effect (a poison, a heal, a buff) still runs for.
	/// </summary>
	public int TurnsLeft
	{
		get { return _turnsLeft; }
	}

	/// <summary>
	/// Keeps the effect on for the next zTurns opponent turns, each of which runs Tick; at the one
	/// after them EffectEnded takes it off.
	/// </summary>
	protected void LastFor(int zTurns)
	{
		_turnsLeft = zTurns;
		BattleController.Instance.AddEffect(this);
	}

	/// <summary>
	/// The battle calls this as each opponent turn starts, while the effect is on.
	/// </summary>
	public void TurnPassed()
	{
		if (_turnsLeft-- > 0)
		{
			Tick();
			return;
		}
		_turnsLeft = 0;
		BattleController.Instance.RemoveEffect(this);
		EffectEnded();
	}

	protected virtual void Tick()
	{
	}

	protected virtual void EffectEnded()
	{
	}

	protected static RuntimeWarriorStats Stats
	{
		get { return RuntimeWarriorStats.Instance; }
	}

	/// <summary>
	/// The side's front warrior strikes the other side's front warrior with zMultiplier of a perfect
	/// strike, announced; the damage done.
	/// </summary>
	protected static float Strike(WarriorType zSide, float zMultiplier)
	{
		WarriorType other = RuntimeWarriorStats.Other(zSide);
		float armour = Stats.GetPhysicalDamageProportionAfterArmour(other);
		float elemental = WarriorDamage.GetElementalDamage(zMultiplier, Stats.GetElementalAttack(zSide), armour, Stats.GetElemental(zSide), Stats.GetElemental(other), Stats.GetElementalDefence(other));
		float damage = WarriorDamage.GetTotalDamage(zMultiplier, Stats.GetAttack(zSide), Stats.GetElementalAttack(zSide), armour, Stats.GetElemental(zSide), Stats.GetElemental(other), Stats.GetElementalDefence(other));
		Stats.ApplyDamage(other, damage, elemental, ElementalBuffController.GetElementalDamageString(Stats.GetElemental(zSide), elemental), true);
		return damage;
	}

	/// <summary>
	/// An elemental strike on the other side: zCurrent of a strike on its front warrior, and each
	/// of zOffscreen of the side's elemental attack on its other living warriors in turn.
	/// </summary>
	protected static void AreaStrike(WarriorType zSide, float zCurrent, params float[] zOffscreen)
	{
		List<RuntimeWarriorStats.WarriorState> offscreen = Offscreen(RuntimeWarriorStats.Other(zSide));
		for (int i = 0; i < Math.Min(offscreen.Count, zOffscreen.Length); i++)
		{
			Hurt(offscreen[i], Stats.GetElementalAttack(zSide) * zOffscreen[i]);
		}
		Strike(zSide, zCurrent);
	}

	/// <summary>
	/// A strike with a strength for each living team mate of the side; the striker takes
	/// zShareToSelf of the damage.
	/// </summary>
	protected static void TeamStrike(WarriorType zSide, float[] zStrengths, float zShareToSelf)
	{
		float strength = Stats.GetWarriors(zSide).Take(zStrengths.Length).Select((warrior, i) => warrior.Health > 0f ? zStrengths[i] : 0f).Sum();
		Hurt(Stats.GetActive(zSide), Strike(zSide, strength) * zShareToSelf);
	}

	/// <summary>
	/// Heals the side's front warrior, and its weakest living one, by fractions of the front one's attack.
	/// </summary>
	protected static void HealFrontAndWeakest(WarriorType zSide, float zFront, float zWeakest)
	{
		float attack = Stats.GetAttack(zSide);
		RuntimeWarriorStats.WarriorState weakest = Stats.GetWarriors(zSide).Where(w => w.Health > 0f).OrderBy(w => w.Health / w.MaxHealth).First();
		Heal(Stats.GetActive(zSide), zFront * attack);
		Heal(weakest, zWeakest * attack);
	}

	protected static void Hurt(RuntimeWarriorStats.WarriorState zWarrior, float zDamage)
	{
		zWarrior.Health = Mathf.Max(0f, zWarrior.Health - zDamage);
	}

	protected static void Heal(RuntimeWarriorStats.WarriorState zWarrior, float zAmount)
	{
		zWarrior.Health = Mathf.Min(zWarrior.MaxHealth, zWarrior.Health + zAmount);
	}

	/// <summary>
	/// The side's living warriors other than the one in front, in order.
	/// </summary>
	protected static List<RuntimeWarriorStats.WarriorState> Offscreen(WarriorType zSide)
	{
		return Stats.GetWarriors(zSide).FindAll(warrior => warrior != Stats.GetActive(zSide) && warrior.Health > 0f);
	}

	public virtual void FinishedMechanic()
	{
		BattleController.Instance.MechanicFinished(this);
	}

	public virtual void ApplyDamage()
	{
	}

	public virtual void SpawnHearts()
	{
	}

	/// <summary>
	/// How much the opponent wants to use this special with its warrior zWarriorIndex; 0 never.
	/// </summary>
	public virtual int SpecialRating(int zWarriorIndex)
	{
		return 1;
	}
}
