/*
 * Adds nothing; fields and setup come from EnemyElementalAttackBuffSettings.
 */
using UnityEngine;

public class EnemyElementalAttackBuffEarthSettings : EnemyElementalAttackBuffSettings {
}
