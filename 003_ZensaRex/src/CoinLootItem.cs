/*
 * Coin pickup. The GoldType setter shows the one gold visual that matches the value. When the coin
 * is collected, its value times its multiplier is added to the fight's coin total in FightStats,
 * and the coin counts as good loot collected.
 */
using UnityEngine;

public class CoinLootItem : LootItem
{
    public GameObject _GoldType1;
    public GameObject _GoldType2;
    public GameObject _GoldType3;
    public GameObject _GoldType4;


    /// <summary>
    /// Each visual is switched on only when its GoldType matches, so at most one stays active. Any
    /// value outside the four turns all of them off.
    /// </summary>
    public GoldType GoldType
    {
        set
        {
            _GoldType1.SetActive(value == global::GoldType.GoldValue1);
            _GoldType2.SetActive(value == global::GoldType.GoldValue2);
            _GoldType3.SetActive(value == global::GoldType.GoldValue3);
            _GoldType4.SetActive(value == global::GoldType.GoldValue4);
        }
    }


    public override void ApplyCollection ()
    {
        base.ApplyCollection ();

        switch( _Type )
        {
            case LootType.Gold:
            {
                // A NaN product is skipped, because adding it would make the running FloatCoins
                // total NaN. For example, _Value 5 with _multiplier 2 adds 10.
                if ( !float.IsNaN(_Value * _multiplier) )
                {
                    FightStats.FloatCoins += _Value * _multiplier;

                    FightStats.GoodLootCollected();
                }
            }
            break;
        }
    }
}
