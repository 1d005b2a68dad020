/*
 * No members of its own; all behaviour is inherited from EnemyElementalDefenseBuffSettings.
 */
using UnityEngine;

public class EnemyElementalDefenseBuffIceSettings : EnemyElementalDefenseBuffSettings {

}
