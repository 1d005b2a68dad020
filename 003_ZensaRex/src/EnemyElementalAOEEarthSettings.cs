/*
 * Adds nothing; inherits every field and the setup from EnemyElementalAOESettings.
 */
using UnityEngine;

public class EnemyElementalAOEEarthSettings : EnemyElementalAOESettings {

}
