/*
 * Keeps all map progress in one Data object that the save system hands in through LoadGameData and
 * takes back through SaveGameData. Each map's MapProgress is made on first use. Methods that
 * change progress set GameDataChanged only when a set really changed.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The player's progress on the world map: per map, the story matches (and gates) completed, those
/// whose unlocking or completion has been shown, and the gates pressed.
/// </summary>
public class MapSaveGame : ISaveable
{
	public class MapProgress
	{
		public HashSet<int> _Completed = new HashSet<int>();
		public HashSet<int> _ShownAsUnlocked = new HashSet<int>();
		public HashSet<int> _ShownAsComplete = new HashSet<int>();
		public HashSet<int> _GatesPressed = new HashSet<int>();
	}

	public class Data
	{
		public int _HighestMapUnlocked;
		public int _CompletedDailyRewardMatches;
		public Dictionary<int, MapProgress> _Maps = new Dictionary<int, MapProgress>();
	}

	static MapSaveGame _instance;
	public static MapSaveGame Instance
	{
		get { return _instance ?? (_instance = new MapSaveGame()); }
	}

	Data _data = new Data();

	public bool GameDataChanged { get; set; }

	public int HighestMapUnlocked
	{
		get { return _data._HighestMapUnlocked; }
		set { _data._HighestMapUnlocked = value; GameDataChanged = true; }
	}

	public int NumberOfCompletedDailyRewardMatches
	{
		get { return _data._CompletedDailyRewardMatches; }
	}

	/// <summary>
	/// Made and stored on first lookup, so even read-only queries add an empty entry to _Maps,
	/// without setting GameDataChanged.
	/// </summary>
	MapProgress Progress(int zMapIndex)
	{
		MapProgress progress;
		if (!_data._Maps.TryGetValue(zMapIndex, out progress))
		{
			progress = _data._Maps[zMapIndex] = new MapProgress();
		}
		return progress;
	}

	/// <summary>
	/// The index of the last story match completed on the map; -1 when none is.
	/// </summary>
	public int HighestCompletedStoryMatchIndex(int zMapIndex)
	{
		HashSet<int> completed = Progress(zMapIndex)._Completed;
		// Takes the highest id, not a count: a completed set of {0, 1, 4} gives 4, even though 2
		// and 3 are not complete.
		return completed.Count > 0 ? completed.Max() : -1;
	}

	public bool IsStoryMatchComplete(int zMapIndex, int zId)
	{
		return Progress(zMapIndex)._Completed.Contains(zId);
	}

	public void CompleteStoryMatch(int zMapIndex, int zId)
	{
		// HashSet.Add returns false for an id already present, so completing a match again leaves
		// the flag alone; |= never clears a flag that is already set.
		GameDataChanged |= Progress(zMapIndex)._Completed.Add(zId);
	}

	public bool IsStoryMatchShownAsUnlocked(int zMapIndex, int zId)
	{
		return Progress(zMapIndex)._ShownAsUnlocked.Contains(zId);
	}

	public bool IsStoryMatchShownAsComplete(int zMapIndex, int zId)
	{
		return Progress(zMapIndex)._ShownAsComplete.Contains(zId);
	}

	public void StoryMatchShowAsCompleted(int zMapIndex, int zId)
	{
		GameDataChanged |= Progress(zMapIndex)._ShownAsComplete.Add(zId);
	}

	public void StoryMatchShowAsUnlocked(int zMapIndex, int zId)
	{
		GameDataChanged |= Progress(zMapIndex)._ShownAsUnlocked.Add(zId);
	}

	public bool HasGateBeenPressed(int zMapIndex, int zId)
	{
		return Progress(zMapIndex)._GatesPressed.Contains(zId);
	}

	public void GatePressed(int zMapIndex, int zId, bool zPressed)
	{
		// Remove returns false when the gate was not pressed, so un-pressing it then changes
		// nothing.
		GameDataChanged |= zPressed ? Progress(zMapIndex)._GatesPressed.Add(zId) : Progress(zMapIndex)._GatesPressed.Remove(zId);
	}

	public bool LoadGameData(SaveGameData zLoadedData)
	{
		// Holds the loaded Data object itself, so later changes show in it, and SaveGameData
		// passes back that same object.
		_data = zLoadedData.map ?? new Data();
		// False when the save had no map data and progress starts empty.
		return zLoadedData.map != null;
	}

	public void SaveGameData(SaveGameData zDataToSave)
	{
		zDataToSave.map = _data;
	}

	public void ResetGameData()
	{
		_data = new Data();
		// Flagged so that the emptied progress gets saved.
		GameDataChanged = true;
	}

	public void MigrateSaveGame()
	{
	}

	public void InitialiseSaveable()
	{
	}
}
