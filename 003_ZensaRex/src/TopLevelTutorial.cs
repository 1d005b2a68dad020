using System;
using UnityEngine;

/// <summary>
/// The game's tutorial sequences in the order they are played, from the TopLevelTutorial asset.
/// </summary>
public class TopLevelTutorial : ScriptableObject
{
	public TutorialSequence[] _Sequence = new TutorialSequence[0];

	static TopLevelTutorial _instance;
	public static TopLevelTutorial Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = Resources.Load("TopLevelTutorial", typeof(TopLevelTutorial)) as TopLevelTutorial;
			}
			return _instance;
		}
	}

	public TutorialSequence GetSequence(int zIndex)
	{
		return _Sequence[zIndex];
	}

	/// <summary>
	/// Null for a name that isn't a sequence.
	/// </summary>
	public TutorialSequence GetSequence(string zName)
	{
		return Array.Find(_Sequence, sequence => sequence._TutorialName == zName);
	}
}
