/*
 * Adds nothing; the multiplier and setup are inherited from EnemyElementalSettings.
 */
using UnityEngine;

public class EnemyElementalShiftSettings : EnemyElementalSettings {
}
