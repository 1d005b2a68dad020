/*
 * Stores a bucket number on an object that must also carry a MapLocation.
 */
using UnityEngine;

[RequireComponent(typeof(MapLocation))]
public class ChangeCollectibleBasedOnBucket : MonoBehaviour
{
    public int _Bucket;
}
