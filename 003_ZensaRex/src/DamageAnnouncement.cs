/*
 * Routes each damage hit to the health-bar display of the side that took it, after working out how
 * the attacker's and receiver's elements relate. Show folds elemental damage into plain damage
 * against a neutral opponent, calls ShowMulti, then sets _Mode back to Normal, so any other mode a
 * caller sets lasts for one hit only. ShowMulti picks a relative strength and alignment modifier
 * and swaps them for neutral values on damage-over-time hits. It plays an announcement timeline
 * only in Normal mode, then hands everything to TagOutMechanic or OpponentTagMechanic. The last
 * Normal-mode target is kept so its health-bar ghosting can be cleared later.
 */
using UnityEngine;

public class DamageAnnouncement : SceneSingleton<DamageAnnouncement>
{
	public enum Mode
	{
		Normal,		// Standard mode used to announce the damage
		Multi,		// Multi call (flash attack moves)
		Posion,		// Posion call
		CounterBlow	// CounterBlow attack call
	}

	public UILabel _LocalDamage;
	public UILabel _LocalElementalDamage;
	public UILabel _EnemyDamage;
	public UILabel _EnemyElementalDamage;

	public Timeline _ShowLocalDamage;
	public Timeline _ShowEnemyDamage;

	public Timeline _ShowDamageWeakMod;
	public Timeline _ShowDamageSameMod;
	public Timeline _ShowDamageStrongMod;
	public Timeline _ShowDamageNeutralMod;

	/// <summary>
	/// Set from outside and read by ShowMulti; Show resets it to Normal after every hit, and
	/// ShowMulti turns CounterBlow into Normal before the announcement check.
	/// </summary>
	public Mode _Mode;

	/// <summary>
	/// Side and index of the last warrior announced in Normal mode, used by
	/// ClearGhostingFromHealthBar; Multi and Posion hits never change them.
	/// </summary>
	private WarriorType _lastNormalMessageWarriorType;
	private int _lastNormalMessageWarriorIndex;

	public WarriorType CurrentWarriorType { get; set; }

	public void Show(WarriorType warriorType, int warriorIndex, float damage, float elementalDamage)
	{
		// Against a neutral opponent there is no separate elemental share, so 10 damage with 4
		// elemental becomes 14 damage and 0 elemental.
		if (LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Opponent) == WarriorClan.eClan.NEUTRAL)
		{
			damage += elementalDamage;
			elementalDamage = 0;
		}
		ShowMulti(warriorType, warriorIndex, damage, elementalDamage);

		_Mode = Mode.Normal;

	}

	void ShowMulti(WarriorType warriorType, int warriorIndex, float damage, float elementalDamage)
	{
		// One minus the enum value swaps the two warrior types, mapping 0 to 1 and 1 to 0, so
		// CurrentWarriorType holds the side opposite the warriorType passed in.
		WarriorType receivingType = (WarriorType)(1-(int)warriorType);
		CurrentWarriorType = receivingType;

		// && binds tighter than ||, so _DebugPhysicalElemental on its own starts the one-off
		// tutorial; otherwise every listed condition must hold. It is marked as seen before it
		// plays, so later hits don't replay it.
		if (warriorType == WarriorType.Opponent && 
			warriorIndex == RuntimeWarriorStats.Instance.OpponentWarriorIndex &&
			TopLevelTutorial.Instance._MapNodeToShowPhysicalElemental._Map == FightInfo.MapIndex && 
			TopLevelTutorial.Instance._MapNodeToShowPhysicalElemental._MatchId == FightInfo.MatchIndex && 
			!TutorialSaveGame.Instance.HasSeenOneOffTutorial("PhysicalElemental") &&
			LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.WarriorHasTrinket(warriorType, warriorIndex, TopLevelTutorial.Instance._MegaArmourTrinket) &&
			_Mode != Mode.Posion || TutorialSaveGame.Instance._DebugPhysicalElemental)
		{
			TutorialSaveGame.Instance.OneOffTutorialSeen("PhysicalElemental");
			TutorialBattleTimelines.Instance.PlayTimeline("OneOff-PhysicalElementalStart");
		}
	
		WarriorClan.eClan receiverClan;
		WarriorClan.eClan attackingClan;
		// The receiver's element comes from the indexed warrior on warriorType's side, and the
		// attacker's from the other side, with no index.
		if (warriorType == WarriorType.Local)
		{
			attackingClan = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Opponent);
			receiverClan = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Local, warriorIndex);
		}
		else
		{
			attackingClan = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Local);
			receiverClan = LazilyCreatedSceneSingleton<RuntimeWarriorStats>.Instance.GetElemental(WarriorType.Opponent, warriorIndex);
		}

		float alignmentMod = ElementalRelationships.Instance.GetAlignmentModifier(receiverClan, attackingClan);
		ElementalRelationships.eRelativeStrength relativeStrength = ElementalRelationships.Instance.GetRelativeStrength(receiverClan, attackingClan);
		bool isDOT = false;

		// Handle the message
		if ((warriorType == BattleController.Instance.TurnWarriorType && _Mode != Mode.CounterBlow) ||
		    BattleController.Instance.CurrentMechanic == "EnemyPoison" ||
		    BattleController.Instance.CurrentMechanic == "LocalPoison")
		{
			// Damage to the side whose turn it is (except counter blows) and single-target poison
			// ignore elements: the strength becomes NEUTRAL and the modifier becomes the world's
			// neutral multiplier.
			relativeStrength = ElementalRelationships.eRelativeStrength.NEUTRAL;
			alignmentMod = World.Instance._NeutralElementalAlignmentMultiplier;
			isDOT = true;
		}

		// A counter blow is announced like a Normal hit, but only after it has already skipped the
		// damage-over-time branch above.
		if (_Mode == Mode.CounterBlow)
		{
			_Mode = Mode.Normal;
		}

		if (_Mode == Mode.Normal)
		{
			_lastNormalMessageWarriorType = warriorType;
			_lastNormalMessageWarriorIndex = warriorIndex;
			// Multi and Posion modes skip these timelines but still reach the damage event below;
			// the default case plays the weak timeline for any unlisted strength.
			switch (relativeStrength)
			{
			default:
			case ElementalRelationships.eRelativeStrength.WEAKER:
				_ShowDamageWeakMod.Play();
				break;
			case ElementalRelationships.eRelativeStrength.SAME:
				_ShowDamageWeakMod.Play();	// Intentionally set it the same as weaker now to keep animation count down
				break;
			case ElementalRelationships.eRelativeStrength.STRONGER:
				_ShowDamageStrongMod.Play();
				break;
			case ElementalRelationships.eRelativeStrength.NEUTRAL:
				_ShowDamageNeutralMod.Play();
				break;
			}
		}


		// AOE poison keeps the strength and modifier worked out above, unlike single-target
		// poison, and only sets the DOT flag.
		if (BattleController.Instance.CurrentMechanic == "EnemyPoisonAOE" || BattleController.Instance.CurrentMechanic == "LocalPoisonAOE")
		{
			// Flag that this is DOT damage - so it doesn't in- or down-weight it incorrectly
			isDOT = true;
		}

		bool isElementalBroken = RuntimeWarriorStats.Instance.IsArmourBroken(warriorType, warriorIndex);
		// Now we have the alignment, let's show the event
		if (warriorType == WarriorType.Local)
		{
			TagOutMechanic.Instance.ShowDamageEvent(warriorIndex, damage, elementalDamage, alignmentMod, relativeStrength, receiverClan, isDOT, isElementalBroken);
		}
		else
		{
			OpponentTagMechanic.Instance.ShowDamageEvent(warriorIndex, damage, elementalDamage, alignmentMod, relativeStrength, receiverClan, isDOT, isElementalBroken);
		}
	}

	/// <summary>
	/// Targets whichever warrior the last Normal-mode announcement went to; before any such hit,
	/// both fields hold their default values.
	/// </summary>
	public void ClearGhostingFromHealthBar()
	{
		if (_lastNormalMessageWarriorType == WarriorType.Local)
		{
			TagOutMechanic.Instance.ClearGhosting(_lastNormalMessageWarriorIndex);
		}
		else
		{
			OpponentTagMechanic.Instance.ClearGhosting(_lastNormalMessageWarriorIndex);
		}
	}

	/// <summary>
	/// This and SetForceDamageToStack only forward the call: Local goes to TagOutMechanic and any
	/// other type to OpponentTagMechanic.
	/// </summary>
	public void ResetStackedDamage(WarriorType zWarriorType, int zWarriorIndex)
	{
		if (zWarriorType == WarriorType.Local)
		{
			TagOutMechanic.Instance.ResetStackedDamage(zWarriorIndex);
		}
		else
		{
			OpponentTagMechanic.Instance.ResetStackedDamage(zWarriorIndex);
		}

	}

	public void SetForceDamageToStack(WarriorType zWarriorType, int zWarriorIndex, bool zValue)
	{
		if (zWarriorType == WarriorType.Local)
		{
			TagOutMechanic.Instance.SetForceDamageToStack(zWarriorIndex, zValue);
		}
		else
		{
			OpponentTagMechanic.Instance.SetForceDamageToStack(zWarriorIndex, zValue);
		}
	}
}
