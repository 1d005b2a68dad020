/*
 * Marker component for the empty placeholder slot that warrior book pages clone and show where no
 * card is.
 */
using UnityEngine;

public class WarriorBookEmptyTemplate : MonoBehaviour {

}
