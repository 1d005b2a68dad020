/*
 * Empty subclass; EnemyElementalSettings provides the field and the setup.
 */
using UnityEngine;

public class EnemyElementalWindSettings : EnemyElementalSettings {
}
