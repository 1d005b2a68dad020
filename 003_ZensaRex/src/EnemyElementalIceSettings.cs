/*
 * No members of its own; all behaviour is inherited from EnemyElementalSettings.
 */
using UnityEngine;

public class EnemyElementalIceSettings : EnemyElementalSettings 
{
}
