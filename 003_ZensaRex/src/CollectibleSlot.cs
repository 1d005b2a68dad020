/*
 * ScriptableObject asset holding an id, a WarriorVisuals reference, a difficulty limited to 0–100,
 * a gem cost and separate upgrade definitions for sword, shield and helmet.
 */
using UnityEngine;

public class CollectibleSlot : ScriptableObject {

    public string Id;

    public WarriorVisuals _Warrior;

    [Range(0, 100)]
    public float _Difficulty = 100;
    public int _GemCost = 50;

    public UpgradeableDefinition _Sword = new UpgradeableDefinition();
    public UpgradeableDefinition _Shield = new UpgradeableDefinition();
    public UpgradeableDefinition _Helmet = new UpgradeableDefinition();
}
