/*
 * Starts and completes special-offer purchases. PurchaseItem passes the product id to the in-app
 * purchase service, and in the editor it completes the purchase at once. PurchaseCompleted, given
 * a product id, marks the offer as purchased, grants its gems and saves all game data.
 */
using UnityEngine;

public class ShopSpecialOffersGrid : ShopGrid {
    public bool _DebugOffer = false;

    protected override void Awake(){

        if(_DebugOffer)
        {
            // With the debug flag set, the offer is reset to expire one hour from now before base
            // Awake runs.
            PlayerStats.Instance.SpecialOfferShopItem._ExpiresOn = (System.DateTime.UtcNow + System.TimeSpan.FromHours(1));
        }
        base.Awake();
    }
    
    public void PurchaseItem(int zIndex)
    {
        if(Application.isEditor)
        {
            PurchaseCompleted(ShopList.Instance._SpecialOffers[zIndex].ProductID);
            return; // Dev
        }

        if (zIndex < 0 || zIndex >= ShopList.Instance._SpecialOffers.Length)
        {
            return;
        }

        SceneSingleton<WarriorsIAP>.Instance.PurchaseItem(ShopList.Instance._SpecialOffers[zIndex].ProductID);
    }

    public override void PurchaseCompleted(string productID){   
        // Every matching entry grants its gems and saves, so duplicate product ids grant more than
        // once. An unknown id changes nothing.
        for(int i = 0; i < ShopList.Instance._SpecialOffers.Length;i++)
        {
           
           if(ShopList.Instance._SpecialOffers[i].ProductID == productID)
           {
               PlayerStats.Instance.SpecialOfferShopItem._Purchased = true;
               PlayerStats.Instance.AddGems(ShopList.Instance._SpecialOffers[i]._GemAmount,"shop_purchase", productID, true );
                   
               SaveGame.Instance.SaveAllGameData(true, true, false);
           }
        }
    }
}
