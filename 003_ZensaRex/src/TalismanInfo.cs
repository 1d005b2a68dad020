/*
 * A serializable record of one owned talisman. It stores the names and IDs needed to find the
 * Trinket asset and the owning warrior when they are asked for.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class TalismanInfo 
{
    private Trinket _talisman;
    public string TalismanAssetName;
    public string WarriorID;
    public int RemainingUses = 10;
    /// <summary>
    /// Set from the local clock as a file time each time an instance is built.
    /// </summary>
    public long TalismanID = DateTime.Now.ToFileTime();
    public bool New;
    public Trinket Talisman
    {
        get
        {
            // The Trinket is cached after the first lookup, so changing TalismanAssetName later
            // does not refresh it.
            if (_talisman == null)
            {
                _talisman = TrinketReference.Instance.GetTrinket(TalismanAssetName);
            }
            return (_talisman);
        }
    }
    public CollectibleWarrior Warrior
    {
        get
        {
            return (WarriorCollectionSaveGame.Instance.GetWarrior(WarriorID));
        }
    }
}
