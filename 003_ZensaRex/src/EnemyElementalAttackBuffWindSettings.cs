/*
 * Empty subclass relying wholly on EnemyElementalAttackBuffSettings for fields and setup.
 */
using UnityEngine;

public class EnemyElementalAttackBuffWindSettings : EnemyElementalAttackBuffSettings {

}
