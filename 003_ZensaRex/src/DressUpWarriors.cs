using UnityEngine;
using System.Collections.Generic;

public class DressUpWarriors : ScriptableObject 
{
    public WarriorVisuals[]		_WarriorList = null;

    private string[] _collectibleIDs;

    #region Singletonical
    private static DressUpWarriors _instance = null;
    public static DressUpWarriors Instance
    {
        get
        {
            if (_instance == null)
            {
                // find the resource attached to the prefab
                _instance = Resources.Load("DressUpWarriors", typeof(DressUpWarriors)) as DressUpWarriors;

                _instance.MapWarriorsToCollectibleIDs();
            }
            return _instance;
        }
    }
    #endregion

    /// <summary>
    /// Cycles through the Collectible Warriors List and maps the unique id for each collectible against the visual component
    /// </summary>
    private void MapWarriorsToCollectibleIDs()
    {
        //Setup the adjusted list of Collectibles
        _collectibleIDs = new string[_WarriorList.Length];
        foreach (var cw in ArmyReference.Army._AllCollectibleWarriors)
        {
            for (var i = 0; i < _WarriorList.Length; i++)
            {
                if (_WarriorList[i] == cw._Visuals)
                {
                    _collectibleIDs[i] = cw.Id;
                }
            }
        }
    }

    /// <summary>
    /// Given a list of Visual Warriors, skip any locked warriors, starting at the current index, moving forewards until complete
    /// </summary>
    /// <param name="zCurrentIndex">The index in the <code>_collectibleIDs</code> array to start looping around from</param>
    /// <param name="zForceUnlocked">Whether to override any tests for unlocked</param>
    /// <returns>An index value from the <code>_collectibleIDs</code> array that references an unlocked warrior</returns>
    public int GetNextUnlockedIndex(int zCurrentIndex, bool zForceUnlocked)
    {
        var warriors = WarriorCollectionSaveGame.Instance.CollectionData;
        //Count back +1 to check the next index
        var tempIndex = zCurrentIndex + 1;

        //First part, rotate to the end and loop around
        if (tempIndex >= _collectibleIDs.Length)
        {
            tempIndex = 0;
        }
        
        if (zForceUnlocked)
            return tempIndex;

        for (int i = 0; i < _collectibleIDs.Length; i++)
        {
            if (_collectibleIDs[tempIndex] != null && warriors.ContainsKey(_collectibleIDs[tempIndex]))
            {
                return tempIndex;
            }

            tempIndex++;
            if (tempIndex >= _collectibleIDs.Length)
            {
                tempIndex = 0;
            }
        }

        //No Match found, return the current index
        return zCurrentIndex;
    }

    /// <summary>
    /// Given a list of Visual Warriors, skip any locked warriors, starting at the current index, moving backwards until complete
    /// </summary>
    /// <param name="zCurrentIndex">The index in the <code>_collectibleIDs</code> array to start looping around from</param>
    /// <param name="zForceUnlocked">Whether to override any tests for unlocked</param>
    /// <returns>An index value from the <code>_collectibleIDs</code> array that references an unlocked warrior</returns>
    public int GetPreviousUnlockedIndex(int zCurrentIndex, bool zForceUnlocked)
    {
		var warriors = WarriorCollectionSaveGame.Instance.CollectionData;
        //Count back -1 to check the next index
        var tempIndex = zCurrentIndex - 1;

        //First part, rotate to the end and loop around
        if (tempIndex < 0)
        {
            tempIndex = _collectibleIDs.Length - 1;
        }
        
        if (zForceUnlocked)
            return tempIndex;
        
        for (int i = 0; i < _collectibleIDs.Length; i++)
        {
            if (_collectibleIDs[tempIndex] != null && warriors.ContainsKey(_collectibleIDs[tempIndex]))
            {
                return tempIndex;
            }

            tempIndex--;
            if (tempIndex < 0)
            {
                tempIndex = _collectibleIDs.Length - 1;
            }
        }

        //No Match found, return the current index
        return zCurrentIndex;
    }

}
