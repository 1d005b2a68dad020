/*
 * Adds no members; EnemyElementalAOESettings supplies all fields and setup.
 */
using UnityEngine;

public class EnemyElementalAOEIceSettings : EnemyElementalAOESettings {

}
