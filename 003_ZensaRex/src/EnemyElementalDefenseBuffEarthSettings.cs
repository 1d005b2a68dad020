/*
 * Adds nothing; fields and setup come from EnemyElementalDefenseBuffSettings.
 */
using UnityEngine;

public class EnemyElementalDefenseBuffEarthSettings : EnemyElementalDefenseBuffSettings {

}
