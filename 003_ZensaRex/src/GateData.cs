/*
 * Asset, loaded from Resources under the name GateData on first use and cached in a static,
 * holding the list of gate conditions. Each condition has a type that selects which check runs
 * against the player's coins, warrior collection or player level, plus title, texts and the gems,
 * coins or social currency it awards.
 */
using UnityEngine;

public class GateData : ScriptableObject
{
	[System.Serializable]
	public class GateCondition
	{
		public enum Type { Gold, NumberOfWarriors, Social, XPLevel, PlayerLevel }
		
		public string _Title;
		public string _Description;

		public int _AwardedGems = 1;
		public int _AwardedCoins = 0;
		public int _AwardedSocial = 0;
		
		public Type _Type;
		public int _XPLevelNeeded = 0;
		public int _NumberOfWarriorsNeeded = 0;
		public int _StoryMatchIndex = 0;
        [Multiline]
        public string _AwardMessage = "Nice unlocking skills\nHave a gem!";
        
        public int _GoldNeeded = 1000;
        public int _PlayerLevelNeeded = 2;

	    /// <summary>
	    /// The Social type has no check and falls to the default, so it is never met.
	    /// </summary>
	    public bool ConditionMet {
            get { 
                switch (_Type)
                {
                    case Type.Gold:
                        return GoldConditionMet();
                    case Type.XPLevel:
                        return XPLevelConditionMet();
                    case Type.NumberOfWarriors:
                        return NumberOfWarriorsCondtionMet();
                    case Type.PlayerLevel:
                        return PlayerLevelConditionMet();
                    default:
                        return false;
                }
            }
	    }

        private bool GoldConditionMet()
        {
            return PlayerStats.Instance.Coins >= _GoldNeeded;
        }

        private bool XPLevelConditionMet()
        {
            var warriors = WarriorCollectionSaveGame.Instance.GetWarriors();

            for (int i = 0; i < warriors.Count; i++)
            {
                // Compares with one less than the setting, e.g. needed 5 passes with any warrior
                // at level 4 or above; an empty collection gives false.
                if (warriors[i]._XpLevel >= _XPLevelNeeded - 1)
                {
                    return true;
                }
            }
            return false;
        }
        private bool PlayerLevelConditionMet()
        {
            Debug.Log(PlayerStats.Instance.PlayerLevel);
            // Same one-below rule as the XP check; the level is also logged each time this runs.
            return PlayerStats.Instance.PlayerLevel >= _PlayerLevelNeeded - 1;
        }

        private bool NumberOfWarriorsCondtionMet()
        {
            // A needed count of 0 is always met.
            return WarriorCollectionSaveGame.Instance.GetWarriors().Count >= _NumberOfWarriorsNeeded;
        }
	}

    private static GateData _instance;
    public static GateData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load("GateData", typeof(GateData)) as GateData;
            }

            return _instance;
        }
    }

    public GateCondition[] _GateConditions;
}
