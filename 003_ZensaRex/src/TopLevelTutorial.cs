using System;

/// <summary>
/// The game's tutorial sequences in the order they are played, from the TopLevelTutorial asset.
/// </summary>
public class TopLevelTutorial : SingletonAsset<TopLevelTutorial>
{
	public TutorialSequence[] _Sequence = new TutorialSequence[0];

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
