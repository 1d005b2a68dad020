using System.Collections.Generic;

/// <summary>
/// A side's warriors' health bars in a fight: the last hit shown, each warrior's ghosting (the
/// damage still shown fading from its bar) and its stacked damage (the hits shown as one number,
/// hits over time and forced ones adding up, any other hit replacing the stack).
/// </summary>
public class TagMechanic : Mechanic
{
	public class DamageEvent
	{
		public int WarriorIndex;
		public float Damage;
		public float ElementalDamage;
		public float AlignmentModifier;
		public ElementalRelationships.eRelativeStrength Strength;
		public WarriorClan.eClan Clan;
		public bool DamageOverTime;
		public bool ArmourBroken;
	}

	readonly Dictionary<int, float> _stacked = new Dictionary<int, float>();
	readonly Dictionary<int, float> _ghosting = new Dictionary<int, float>();
	readonly HashSet<int> _forceStack = new HashSet<int>();

	public DamageEvent LastDamageEvent { get; private set; }

	public float StackedDamage(int zWarriorIndex)
	{
		float damage;
		return _stacked.TryGetValue(zWarriorIndex, out damage) ? damage : 0f;
	}

	public float Ghosting(int zWarriorIndex)
	{
		float damage;
		return _ghosting.TryGetValue(zWarriorIndex, out damage) ? damage : 0f;
	}

	public void ShowDamageEvent(int zWarriorIndex, float zDamage, float zElementalDamage, float zAlignmentModifier, ElementalRelationships.eRelativeStrength zStrength, WarriorClan.eClan zClan, bool zDamageOverTime, bool zArmourBroken)
	{
		LastDamageEvent = new DamageEvent
		{
			WarriorIndex = zWarriorIndex, Damage = zDamage, ElementalDamage = zElementalDamage, AlignmentModifier = zAlignmentModifier,
			Strength = zStrength, Clan = zClan, DamageOverTime = zDamageOverTime, ArmourBroken = zArmourBroken
		};
		_ghosting[zWarriorIndex] = Ghosting(zWarriorIndex) + zDamage;
		_stacked[zWarriorIndex] = (zDamageOverTime || _forceStack.Contains(zWarriorIndex) ? StackedDamage(zWarriorIndex) : 0f) + zDamage;
	}

	public void ClearGhosting(int zWarriorIndex)
	{
		_ghosting[zWarriorIndex] = 0f;
	}

	public void ResetStackedDamage(int zWarriorIndex)
	{
		_stacked[zWarriorIndex] = 0f;
	}

	public void SetForceDamageToStack(int zWarriorIndex, bool zForce)
	{
		if (zForce) _forceStack.Add(zWarriorIndex); else _forceStack.Remove(zWarriorIndex);
	}
}

/// <summary>
/// The player's side's tag mechanic: its warriors' health bars.
/// </summary>
public class TagOutMechanic : TagMechanic
{
	static TagOutMechanic _instance;
	public static TagOutMechanic Instance
	{
		get { return _instance ?? (_instance = (TagOutMechanic)GetMechanic("TagOutMechanic") ?? new UnityEngine.GameObject("TagOutMechanic").AddComponent<TagOutMechanic>()); }
	}

	protected override void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}
