/*
 * Holds the three timelines a scroll bar pip plays to show not collected, collected or newly
 * added.
 */
using UnityEngine;

public class WarriorBookScrollPip : MonoBehaviour {

    public Timeline _NotCollected;
    public Timeline _Collected;
    public Timeline _NewWarrior;

}
