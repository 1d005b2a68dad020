/*
 * Empty subclass; EnemyElementalDefenseBuffSettings supplies every field and the setup.
 */
using UnityEngine;

public class EnemyElementalDefenseBuffFireSettings : EnemyElementalDefenseBuffSettings {
}
