/*
 * Empty component kept as a type and marked obsolete, so any use draws a warning.
 */
using UnityEngine;

[System.Obsolete("FacebookFriend is duff old code, stay well away")]
public class FacebookFriend : MonoBehaviour
{

}
