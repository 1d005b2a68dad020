/*
 * Empty subclass relying entirely on EnemyElementalAOESettings for fields and setup.
 */
using UnityEngine;

public class EnemyElementalAOEWindSettings : EnemyElementalAOESettings {

}
