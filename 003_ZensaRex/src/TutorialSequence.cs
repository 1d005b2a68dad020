using System;

/// <summary>
/// A linear tutorial: its parts in the order they are shown.
/// </summary>
[Serializable]
public class TutorialSequence
{
	public string _TutorialName;
	public string[] _Parts = new string[0];
	/// <summary>
	/// Completing this sequence starts the next one in the top level tutorial.
	/// </summary>
	public bool _ProgressWhenComplete = true;
}
