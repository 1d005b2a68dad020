/*
 * Empty subclass; all fields and setup come from EnemyElementalAOESettings.
 */
using UnityEngine;

public class EnemyElementalAOEFireSettings : EnemyElementalAOESettings {

}
