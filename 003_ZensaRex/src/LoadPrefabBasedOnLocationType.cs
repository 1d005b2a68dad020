/*
 * Start spawns the prefab listed for the current fight's location type. It does nothing when that
 * type has no entry in _PrefabPath or the path is empty.
 */
using UnityEngine;

public class LoadPrefabBasedOnLocationType : MonoBehaviour
{
    [EnumArray(typeof(MapLocation.LocationType))]
    public string[]             _PrefabPath;


	void Start ()
    {
        // Location types past the end of the array are skipped instead of indexing out of range.
        if ( (int)FightInfo.LocationType >= _PrefabPath.Length )
        {
            return;
        }

        string prefabPath = _PrefabPath[(int)FightInfo.LocationType];

        if ( string.IsNullOrEmpty( prefabPath))
        {
            return;
        }

        GameObject go = Resources.Load<GameObject>( prefabPath );
        Instantiate( go );
	}
}
