/*
 * Empty subclass relying wholly on EnemyElementalSettings for its field and setup.
 */
using UnityEngine;

public class EnemyElementalLightningSettings : EnemyElementalSettings {
}
