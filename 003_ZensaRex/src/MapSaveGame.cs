/// <summary>
/// The player's progress on the world map.
/// </summary>
public class MapSaveGame
{
	static MapSaveGame _instance;
	public static MapSaveGame Instance
	{
		get { return _instance ?? (_instance = new MapSaveGame()); }
	}

	public int HighestMapUnlocked { get; set; }

	/// <summary>
	/// The index of the last story match completed on the map; -1 when none is.
	/// </summary>
	public int HighestCompletedStoryMatchIndex(int zMapIndex)
	{
		return -1;
	}
}
