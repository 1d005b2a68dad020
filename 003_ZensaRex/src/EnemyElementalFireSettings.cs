/*
 * Empty subclass; EnemyElementalSettings supplies the field and the setup.
 */
using UnityEngine;

public class EnemyElementalFireSettings : EnemyElementalSettings 
{
}
