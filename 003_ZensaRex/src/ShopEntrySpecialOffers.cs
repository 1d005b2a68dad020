/*
 * A shop entry for the single special-offer in-app purchase. SetData checks the index, the store's
 * products and the player's offer state, hides the entry when any check fails, and otherwise fills
 * in the icon, title, description and localized price. It also stores the product id and index for
 * later clicks. A click logs an analytics event and, through ProceedIfOnline, either asks the
 * special offers grid to buy the product or hides the shop. While the inherited _index is not -1,
 * Update refreshes the purchased overlay, the button state and the countdown every frame.
 */
using System;
using System.Reflection;
using UnityEngine;

public class ShopEntrySpecialOffers : ShopEntry {
    private string _productID = string.Empty;
    private int _productIndex = -1;
    public ShopSpecialOffersGrid _SpecialOffsetGrid = null;
    public UIFolder _PurchasedFolder;
    public UILabel _Timer;

    [Obfuscation(Exclude=true)]
    private void Awake() {
        _PurchaseButton.Trigger.Triggered = (new Action(this.ButtonClicked));
    }

    private void ButtonClicked() {
        string mode = PrefabSingleton<ShopPrefab>.Instance._ShopController.CurrentScreen;
        // The event name has the form Mode/buttonName_productID.
        WA.ui_clicked(string.Concat(new object[] { PrefabSingleton<ShopPrefab>.Instance._ShopController.Mode, "/", SingletonAsset<ButtonNames>.Instance.GetName(this._PurchaseButton._AnalyticsID), "_", this._productID }));
        // The first delegate runs when online and the second when offline.
        PrefabSingleton<ShopPrefab>.Instance.ProceedIfOnline(delegate {
            _SpecialOffsetGrid.PurchaseItem(_productIndex);
        }, delegate {
            PrefabSingleton<ShopPrefab>.Instance.HideShop(false);
        });
    }

    [Obfuscation(Exclude=true)]
    private void Update() {
        if (this._index != -1) {
            SpecialOfferShopItem offer = PlayerStats.Instance.SpecialOfferShopItem;
            this._PurchasedFolder.gameObject.SetActive(offer._Purchased);
            // The button is disabled once the offer has been bought, so it cannot be purchased
            // twice from this entry.
            this._PurchaseButton.Trigger.triggerEnabled = !offer._Purchased;
            this._Timer.text = MathUtils.ShortTimeString(offer.TimeLeft);
        }
    }

    public override bool SetData(int zIndex) {
        Debug.Log("SpecialOffer::" + zIndex);
        // NumberOfItems is 1, so only index 0 passes, and only after the store has loaded its
        // products.
        if ((zIndex < 0) || (zIndex >= NumberOfItems) || !SceneSingleton<WarriorsIAP>.Instance.HasProducts) {
            base.gameObject.SetActive(false);
            return false;
        }
        ShopList.SpecialOfferIAPItem item = ShopList.Instance._SpecialOffers[zIndex];
        this._productID = ShopList.Instance._SpecialOffers[zIndex].ProductID;
        if (!SceneSingleton<WarriorsIAP>.Instance.HasProduct(this._productID)) {
            base.gameObject.SetActive(false);
            return false;
        }
        this._productIndex = zIndex;
        SpecialOfferShopItem offer = PlayerStats.Instance.SpecialOfferShopItem;
        Debug.Log("SpecialOffer::" + offer.Expired);
        Debug.Log("SpecialOffer::" + offer._Purchased);
        // An expired or already bought offer keeps the entry hidden.
        if (offer.Expired || offer._Purchased) {
            Debug.Log("SpecialOffer::Turning Off Offer");
            base.gameObject.SetActive(false);
            return false;
        }
        base.gameObject.SetActive(true);
        this._IconTexture.mainTexture = item._Texture;
        this._TitleLabel.text = item._Title.Translate();
        // The {AMOUNT} placeholder in the translated description is replaced with the offer's gem
        // count.
        this._Description.text = item._Description.Translate().Replace("{AMOUNT}", item._GemAmount.ToString());
        this._PurchaseButton.Label = SceneSingleton<WarriorsIAP>.Instance.GetFormatedPrice(this._productID);
        return true;
    }

    public override int NumberOfItems {
        get {
            return 1;
        }
    }
}
