/*
 * No members of its own; all behaviour is inherited from EnemyElementalAttackBuffSettings.
 */
using UnityEngine;

public class EnemyElementalAttackBuffIceSettings : EnemyElementalAttackBuffSettings {

}
