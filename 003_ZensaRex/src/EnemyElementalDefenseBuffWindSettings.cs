/*
 * Empty subclass relying wholly on EnemyElementalDefenseBuffSettings for fields and setup.
 */
using UnityEngine;

public class EnemyElementalDefenseBuffWindSettings : EnemyElementalDefenseBuffSettings {

}
