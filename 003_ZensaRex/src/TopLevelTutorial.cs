using System;

/// <summary>
/// The game's tutorial sequences in the order they are played, from the TopLevelTutorial asset.
/// </summary>
public class TopLevelTutorial : SingletonAsset<TopLevelTutorial>
{
	[Serializable]
	public class MapNode
	{
		public int _Map;
		public int _MatchId;
	}

	public TutorialSequence[] _Sequence = new TutorialSequence[0];
	/// <summary>
	/// The match where the fight first explains physical and elemental damage, with the talisman
	/// that shows it.
	/// </summary>
	public MapNode _MapNodeToShowPhysicalElemental = new MapNode { _Map = -1, _MatchId = -1 };
	public string _MegaArmourTrinket;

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
