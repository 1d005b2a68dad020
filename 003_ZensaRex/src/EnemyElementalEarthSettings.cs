/*
 * Adds nothing; the multiplier and setup come from EnemyElementalSettings.
 */
using UnityEngine;

public class EnemyElementalEarthSettings : EnemyElementalSettings
{
}
