using System;

/// <summary>
/// A collectible slot's piece of equipment (sword, shield or helmet), set in the asset's inspector.
/// </summary>
[Serializable]
public class UpgradeableDefinition
{
}
