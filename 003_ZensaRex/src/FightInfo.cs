/*
 * Holds the settings of the current or next fight as static properties shared across scenes: the
 * warriors on each side, location, rewards, costs and identifiers. Default resets most of them to
 * starting values, but leaves the completed-level list, Level, MapLocation, HomeOrAwayLocation and
 * GrindDifficulty as they are. PlayerFightSettings is built fresh from the first local warrior on
 * each read.
 */
using System;
using System.Collections.Generic;
using ZensaRex.DataModel.Bespoke;
using ZensaRex.DataModel.Enums;

public class FightInfo
{
    public static List<OpponentWarrior> OpponentWarriors { get; set; }

    public static bool FrontEndInitialised { get; set; }

    public static GachaTable LootDropTable { get; set; }

    public static MapLocation.LocationType LocationType { get; set; }
    public static MapLocation MapLocation { get; set; }

    public enum HomeOrAway
    {
	    HOME,
	    AWAY
    }

	public static HomeOrAway HomeOrAwayLocation { get; set; }
	
	/// <summary>
	/// Uses the current time as a Windows file time, a count of 100-nanosecond ticks, so two calls
	/// within one tick give the same id.
	/// </summary>
	public static void GenerateNewFightId()
	{
		FightId = System.DateTime.Now.ToFileTime().ToString();
	}

	public static string FightId { get; set; }

    public static int MapIndex { get; set; }

    public static int MatchIndex { get; set; }
	
	public static string GrindMatchId { get; set; }

	public static float GrindDifficulty { get; set; }

	public static int NumberOfWarriorsInFight { get; set; }
	
	/// <summary>
	/// Any warrior type other than Local counts the opponents.
	/// </summary>
	public static int GetNumberOfWarriorsInFight(WarriorType warriorType)
	{
		return warriorType == WarriorType.Local ? YourWarriors.Count : OpponentWarriors.Count;
	}
	
	public static PVPSave.PVPCustomisationData PVPCustomisationData { get; set; }

    public static List<CollectibleWarrior> YourWarriors { get; set; }
	public static PlayerFightSettings PlayerFightSettings
	{
		get
		{
			// With no local warriors, or a null first entry, default settings are returned.
			if(YourWarriors != null && YourWarriors.Count > 0 && YourWarriors[0] != null)
			{
				return PlayerFightSettings.FromCollectibleWarrior(YourWarriors[0]);
			}
			return new PlayerFightSettings();
		}
	}

    public static List<CraftingMaterial> _CraftingMaterials = new List<CraftingMaterial>();

    public static string Level { get; set; }

    private static List<string> _completedLevels = new List<string>();

    /// <summary>
    /// Adds a level name only once, and recreates the list first if it was set to null.
    /// </summary>
    public static void CompleteLevel(string level)
    {
        if (_completedLevels == null)
        {
            _completedLevels = new List<string>();
        }

        if (!_completedLevels.Contains(level))
        {
            _completedLevels.Add(level);
        }
    }

    public static bool CompletedLevel(string level)
    {
        if (_completedLevels == null)
        {
            _completedLevels = new List<string>();
        }

        return _completedLevels.Contains(level);
    }

    public static MapStats.HeartCollectionSetup HeartCollectionSetup { get; set; }
    
    public static string Environment { get; set; }

    public static int StaminaCost { get; set; }
	public static int PVPStaminaCost { get; set; }
	public static int StaminaCapIncrease { get; set; }
	public static int CoinsForWin { get; set; }

    public static int WarriorXpForWinningFight { get; set; }

	public static int WeekdayFightIndex { get; set; }
	
	public static string DifficultyString { get; set; }
	
	/// <summary>
	/// Returns -1 when the warrior is not in the local list.
	/// </summary>
	public static int ReverseLookupWarrior(CollectibleWarrior warrior)
	{
		return YourWarriors.IndexOf(warrior);
	}

	public static int LoadTacticIndex { get; set; }

    /// <summary>
    /// Needs World.Instance, which is asked for heart collection settings with index 0 and value 0.
    /// </summary>
    public static void Default()
    {
        MapIndex = 0;
        MatchIndex = 0;

        HeartCollectionSetup = World.Instance.SampleHeartCollectionSetup(0, 0.0f);

        YourWarriors = new List<CollectibleWarrior>();
        OpponentWarriors = new List<OpponentWarrior>();

        Environment = "Coastal_Skullbase";
        FrontEndInitialised = false;
        StaminaCost = 1;
		PVPStaminaCost = 0;
		StaminaCapIncrease = 0;
        NumberOfWarriorsInFight = 3;
        LocationType = MapLocation.LocationType.Story;
        LootDropTable = null;
        WarriorXpForWinningFight = 100;
        CoinsForWin = 1000;
        _CraftingMaterials = new List<CraftingMaterial>();
        GrindMatchId = string.Empty;
		
		FightId = string.Empty;
		
      	WeekdayFightIndex = 0;

		DifficultyString = string.Empty;

		LoadTacticIndex = 0;
		
		PVPCustomisationData = new PVPSave.PVPCustomisationData();
    }
}
