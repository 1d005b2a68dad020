using System.Collections.Generic;

/// <summary>
/// The player's specials in a fight: the mana they are bought with, in power segments, and which
/// warriors' random specials have been shown.
/// </summary>
public class TacticsMechanic : Mechanic
{
	static TacticsMechanic _instance;
	public static TacticsMechanic Instance
	{
		get { return _instance ?? (_instance = (TacticsMechanic)GetMechanic("TacticsMechanic") ?? new UnityEngine.GameObject("TacticsMechanic").AddComponent<TacticsMechanic>()); }
	}

	/// <summary>
	/// The power segments a fight starts with.
	/// </summary>
	public int _StartingNumberOfPowerSegments;
	/// <summary>
	/// The special buttons are hidden, as in parts of the tutorial fight.
	/// </summary>
	public bool _HideTacticButtons;

	public int PowerSegments { get; private set; }
	public int Mana { get; private set; }
	public readonly HashSet<int> RevealedRandom = new HashSet<int>();

	public void AddPowerSegment(int zSegments)
	{
		PowerSegments += zSegments;
	}

	/// <summary>
	/// Never below zero.
	/// </summary>
	public void RemoveMana(int zMana)
	{
		Mana = System.Math.Max(0, Mana - zMana);
	}

	/// <summary>
	/// Shows the special that the random special drew for the warrior.
	/// </summary>
	public void RevealRandom(int zWarriorIndex)
	{
		RevealedRandom.Add(zWarriorIndex);
	}

	protected override void OnDestroy()
	{
		if (_instance == this)
		{
			_instance = null;
		}
	}
}
