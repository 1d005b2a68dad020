/*
 * Gold collection settings asset. It is loaded lazily from Resources under
 * "GoldCollectionSettings" on first access and cached in a static field. OnDestroy clears that
 * cache so the next access reloads it.
 */
using UnityEngine;

class GoldCollectionSettings : ConfigDiffObject<GoldCollectionSettings>
{
    private static GoldCollectionSettings _instance;

    public static GoldCollectionSettings Instance
    {
        get
        {
            if ( _instance == null )
            {
                _instance = Resources.Load( "GoldCollectionSettings", typeof( GoldCollectionSettings ) ) as GoldCollectionSettings;
            }
            return _instance;
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        _instance = null;
    }

    /// <summary>
    /// The EnumArray attribute ties each slot of this array to one GoldType value.
    /// </summary>
    [EnumArray( typeof( GoldType ) )]
    public int[] _MaxValues;

    [Percentage]
    public float _PercentageOfGoldAwardedGivenForCollection = 0.1f;
    public float _ChainedMultiplier = 2f;

    // When should we actually start using the bomb objects?
    public int _MapIndexBombsEnable = 1;
    public int _MapIndexSpinningBombsEnable = 2;
}
