using System.Linq;
using UnityEngine;

/// <summary>
/// The random special: for each warrior it draws one of the other specials, each as likely, loads
/// it, and activates it in its place.
/// </summary>
public class LocalRandom : Mechanic
{
	readonly Tactic[] _drawn = { Tactic.None, Tactic.None, Tactic.None };

	public Tactic GetTactic(int zWarriorIndex)
	{
		return _drawn[zWarriorIndex];
	}

	public void LoadRandomTactic(int zWarriorIndex)
	{
		TacticsData.TacticData[] specials = TacticsData.Instance._TacticData
			.Where(data => data != null && data._TacticType != null && data._TacticType.GetEnum() != Tactic.Random && data._TacticType.GetEnum() != Tactic.None).ToArray();
		TacticsData.TacticData drawn = RandomGenerators.RandomOne(specials);
		_drawn[zWarriorIndex] = drawn._TacticType.GetEnum();
		drawn._TacticType.LoadTactic();
	}

	public void ActivateTactic(int zWarriorIndex)
	{
		TacticsData.Instance.GetTacticData(_drawn[zWarriorIndex])._TacticType.FirstActivate();
	}

	TacticsData.TacticData Current
	{
		get { return TacticsData.Instance.GetTacticData(_drawn[RuntimeWarriorStats.Instance.LocalWarriorIndex]); }
	}

	public string GetTacticName()
	{
		return Current.Name;
	}

	public void SetupTexture(UITexture zTexture, bool zMakePixelPerfect)
	{
		Current.SetUpTexture(zTexture, zMakePixelPerfect);
	}
}
