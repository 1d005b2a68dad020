using System.IO;
using UnityEngine;
using System.Diagnostics;

[System.Serializable]
public abstract class TacticType : ScriptableObject
{
	[RecursiveResourceAttribute("Prefabs/Resources/Mechanics/LocalSpecials", true)]
	public string _Mechanic;

	public Mechanic Mechanic
	{
		get
		{
			return global::Mechanic.GetMechanic(Path.GetFileNameWithoutExtension(_Mechanic));
		}
	}

	public abstract Tactic GetEnum();

    public virtual bool Active { get { return false; } }
    public virtual bool Available { get { return true; } }

	//Called when a fight is reset, after all characters are created
	//and the first OpponentAttack is queued
	public virtual void Reset()
	{
	}
	
	//called BEFORE the mechanics are moved from priority to execution
	//allows actions to be taken prior to mechanic start
	//NOTE: Does not get called on FakeFight
	public virtual void MechanicAboutToStart(string mechanic)
	{
	}
	
	//called the first this tactic is used in a fight. 
	//if doing sim, this is ONLY called on the sim,
	//otherwise FirstActivate will be called inside of the Simulate function
	//after certain values have been set up.
	public virtual void FirstActivate()
	{
	}

	//NOTE: Does not get called on FakeFight
	public virtual void ApplyDamageToOpponent(float skillMultiplier)
	{
	}

	//NOTE: Does not get called on FakeFight
	public virtual void GenericTimelineEvent()
	{
	}

	//NOTE: Does not get called on FakeFight
	public virtual void LoadTactic()
	{
		if (!global::Mechanic.DoesMechanicExist(Path.GetFileNameWithoutExtension(_Mechanic)))
		{
			var stopWatch = Stopwatch.StartNew();

			GameObject mech = Instantiate(Resources.Load(_Mechanic)) as GameObject;
			UnityEngine.Debug.Log("Time to load tactic "+_Mechanic+": "+stopWatch.ElapsedMilliseconds+"ms");
			mech.name = Path.GetFileNameWithoutExtension(_Mechanic);
		}
	}
	
	//NOTE: Does not get called on FakeFight
	public virtual void Simulate(FightSimState state, float swordSkill, float afterTouchSkill)
	{
	}

	public virtual string MechanicName
	{
		get
		{
			return string.Empty;
		}
	}

	//NOTE: Does not get called on FakeFight
	public virtual void StrikePerformed(float skillMultiplier)
	{}
}

public class TacticTypeAttribute : PropertyAttribute
{
}
