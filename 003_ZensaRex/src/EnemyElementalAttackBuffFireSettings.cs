/*
 * Empty subclass; EnemyElementalAttackBuffSettings supplies every field and the setup.
 */
using UnityEngine;

public class EnemyElementalAttackBuffFireSettings : EnemyElementalAttackBuffSettings {

}
