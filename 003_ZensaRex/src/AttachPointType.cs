/*
 * Names the attach points, from weapon and armour slots to individual teeth.
 */
using UnityEngine;

public enum AttachPointType
{
	Sword,
	Shield,
	Helmet,
	Head,
	ToothUpper_Center,
	ToothLower_Center,
	ToothUpper_L_01,
	ToothUpper_L_02,
	ToothUpper_R_01,
	ToothUpper_R_02,
	ToothLower_L_01,
	ToothLower_R_01,
	Cape
}
