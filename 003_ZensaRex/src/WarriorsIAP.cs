/*
 * Runs Google Play in-app purchasing for the shop through the billing plugin's events.
 * Initialisation leads to BillingSupported and an inventory query; InventorySucceeded merges owned
 * items with a pending-purchase file and consumes them one at a time. A purchase goes purchase,
 * consume, then ReceiptValidation, which consumes the next pending item or returns to ready.
 * _state records where this chain stands, and UpdateStatus turns it into the busy panel and input
 * blocking. _itemToPurchase, the token fields and _pendingDict are shared across the callbacks, so
 * each step relies on earlier ones having set them.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using JsonFx.Json;
using UnityEngine;
using RemoteOperations;

/// <summary>
/// Scene singleton whose public calls are what the shop uses: TabSelected when a tab opens,
/// PurchaseItem to buy, and HasProduct with GetFormatedPrice for display.
/// </summary>
public class WarriorsIAP : SceneSingleton<WarriorsIAP>
{
    public bool NeedToRequestProducts { get; set; }

    /// <summary>
    /// Busy overlay: the panel is shown or hidden, the label carries the translated status text,
    /// and the sprite's alpha (0 or 1) shows whether work is in progress.
    /// </summary>
    public UIPanel _BusyPanel;
    public UILabel _BusyMessage;
    public UISprite _BusySprite;

    /// <summary>
    /// Texts for the busy label; UpdateStatus picks one per state.
    /// </summary>
    public TranslatableString _RequestProducts;
    public TranslatableString _PaymentsDisabled;
    public TranslatableString _ProblemEncountered;
    public TranslatableString _Purchasing;

    /// <summary>
    /// Lets OnDestroy unsubscribe and unbind only when FirstTimeSetup has run.
    /// </summary>
    bool _IAPHandlersInitialised = false;

    // For Android/Google Play handlers, we have to pass which item was bought to the response
    string _itemToPurchase;

    // Class to store purchases in a way we can serialise
    [System.Serializable]
    public class ShopPurchase
    {
        // Extra entries added to the JSON parsing of receipts to make it easier to interact with the pending purchases store
        // This way we can track where a pending purchase is in the pipeline and figure out what to do about it after save/load.
        public enum Status
        {
            /// <summary>
            /// The constructors set only Consuming or Empty; UpdatePendingPurchase can set the
            /// others, and Validated removes the entry rather than storing it.
            /// </summary>
            Consuming,
            Consumed,
            Validating,
            Validated,
            Empty
        }

        /// <summary>
        /// InventorySucceeded sets this true for products the store still reports as owned; entries
        /// left false are handed back to the plugin for consuming.
        /// </summary>
        public bool InPuchasedList { get; set; }

        public Status _Status;
        public string _Token;
        /// <summary>
        /// The store's own purchase JSON, which is what GoogleIAB.addPendingPurchase receives when
        /// the entry has to be re-registered.
        /// </summary>
        public string _OriginalJson;

        /// <summary>
        /// Gives an Empty entry with no token or JSON.
        /// </summary>
        public ShopPurchase()
        {
            _Status = Status.Empty;
            _Token = null;
            _OriginalJson = null;
        }
        
        /// <summary>
        /// A fresh store purchase starts at Consuming and keeps the token and raw JSON, so it can
        /// be re-added to the plugin in a later session.
        /// </summary>
        public ShopPurchase(GooglePurchase zPurchase)
        {
            _Status = Status.Consuming;
            _Token = zPurchase.purchaseToken;
            _OriginalJson = zPurchase.originalJson;
        }
    }

    // Store item properties when returned
    Dictionary<string, IAPProduct> _products = null;

    /// <summary>
    /// Values are only compared, never stored or converted; UpdateStatus maps each one to panel
    /// visibility, message and input blocking.
    /// </summary>
    enum eState
    {
        NOT_INITIALISED         = 0,
        PAYMENTS_DISABLED       = 1,
        INITIALISING            = 2,
        REQUESTING_PRODUCT_INFO = 3,
        READY_TO_PURCHASE       = 4,
        PROBLEM_ENCOUNTERED     = 5,
        PURCHASING_PRODUCT      = 6,
    }

    eState _state = eState.NOT_INITIALISED;


    /// <summary>
    /// A tab without IAPs just hides the busy panel; the first IAP tab in a session runs setup;
    /// later ones re-query only when billing was confirmed but no product info has arrived.
    /// Otherwise (setup still running, billing unsupported, products loaded) nothing happens.
    /// </summary>
    public void TabSelected( bool usesIAPs )
    {
        if ( usesIAPs == false )
        {
            _BusyPanel.gameObject.SetActive( false );
        }
        else if ( _state == eState.NOT_INITIALISED )
        {
            FirstTimeSetup();
        }
        else if ( _androidBillingSupported == true && HasProducts == false )
        {
            RequestProductInfo();
        }
    }


    // This only gets called when the shop is first opened in a session.
    void FirstTimeSetup()
    {
        DebugLog( "WarriorIAP: FirstTimeSetup" );
        _state = eState.INITIALISING;

        // Input stays blocked until a plugin callback reaches UpdateStatus with a non-blocking
        // state.
        UICamera.disableAllInput = true;
        _BusyMessage.text = _RequestProducts.Translate();
        _BusyPanel.gameObject.SetActive( true );
        _BusySprite.alpha = 1.0f;

        // Set before subscribing, so OnDestroy removes the handlers even if init throws.
        _IAPHandlersInitialised = true;

        _androidBillingSupported = false;

        // The rest of the flow is driven by these events, so they are attached before init is
        // called.
        GoogleIABManager.billingSupportedEvent  += BillingSupported;
        GoogleIABManager.billingNotSupportedEvent += BillingNotSupported;
        GoogleIABManager.purchaseSucceededEvent += GooglePurchaseSucceeded;
        GoogleIABManager.purchaseFailedEvent += GooglePurchaseFailed;
        GoogleIABManager.consumePurchaseSucceededEvent += GoogleConsumeSucceeded;
        GoogleIABManager.consumePurchaseFailedEvent += GoogleConsumeFailed;
        GoogleIABManager.queryInventorySucceededEvent += InventorySucceeded;
        GoogleIABManager.queryInventoryFailedEvent += InventoryFailed;
        
        string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

        try
        {
            GoogleIAB.init( key );
        }
        catch
        {
            // If init throws, the problem text replaces the loading text and input is released,
            // but _state stays INITIALISING, so TabSelected will not run setup again this session.
            _BusyMessage.text = _ProblemEncountered.Translate();
            UICamera.disableAllInput = false;
        }
    }

    /// <summary>
    /// Null until an inventory or product-info reply is handled; an empty dictionary still counts
    /// as having products.
    /// </summary>
    public bool HasProducts { get { return ( _products != null ); } }
    public bool HasProduct( string productID )
    {
        if (HasProducts == false) return false;
        return _products.ContainsKey( productID );
    }
    /// <summary>
    /// Uses the indexer directly, so callers check HasProduct first; an unknown ID throws
    /// KeyNotFoundException.
    /// </summary>
    public string GetFormatedPrice( string productID )
    {
        return _products[ productID ].formattedPrice;
    }

    /// <summary>
    /// Loading states show the sprite with the request text and block input; payments-disabled and
    /// problem states show text without the sprite and let input through; purchasing shows the
    /// sprite and blocks; ready hides the panel, unblocks and refreshes the current shop tab.
    /// NOT_INITIALISED keeps the defaults, so it shows the panel with an empty message and blocks
    /// input.
    /// </summary>
    void UpdateStatus()
    {
        bool bShow = true;
        string message = string.Empty;
        float spriteAlpha = 0.0f;
        bool block = true;

        switch ( _state )
        {
            case eState.NOT_INITIALISED:
                break;

            case eState.INITIALISING:
            case eState.REQUESTING_PRODUCT_INFO:
                spriteAlpha = 1.0f;
                message = _RequestProducts.Translate();
                break;

            case eState.PAYMENTS_DISABLED:
                message = _PaymentsDisabled.Translate();
                block = false;
                break;

            case eState.PROBLEM_ENCOUNTERED:
                message = _ProblemEncountered.Translate();
                block = false;
                break;

            case eState.READY_TO_PURCHASE:
                bShow = false;
                block = false;
                PrefabSingleton<ShopPrefab>.Instance._ShopController.RefreshCurrentTab();
                break;

            case eState.PURCHASING_PRODUCT:
                message = _Purchasing.Translate();
                spriteAlpha = 1.0f;
                break;
        }

        UICamera.disableAllInput = block;
        _BusyPanel.gameObject.SetActive( bShow );
        // When the panel is hidden, the label and sprite keep their previous values.
        if ( bShow == true )
        {
            _BusyMessage.text = message;
            _BusySprite.alpha = spriteAlpha;
        }
    }

    void OnDestroy()
    {
        // The manager's events are static, so without this they would keep referencing this
        // destroyed singleton.
        if ( _IAPHandlersInitialised == true )
        {
            GoogleIABManager.billingSupportedEvent -= BillingSupported;
            GoogleIABManager.billingNotSupportedEvent -= BillingNotSupported;
            GoogleIABManager.purchaseSucceededEvent -= GooglePurchaseSucceeded;
            GoogleIABManager.purchaseFailedEvent -= GooglePurchaseFailed;
            GoogleIABManager.consumePurchaseSucceededEvent -= GoogleConsumeSucceeded;
            GoogleIABManager.consumePurchaseFailedEvent -= GoogleConsumeFailed;
            GoogleIABManager.queryInventorySucceededEvent -= InventorySucceeded;
            GoogleIABManager.queryInventoryFailedEvent -= InventoryFailed;
            
            GoogleIAB.unbindService();
        }
    }

    //
    // Inventory result handling
    //

    List<GooglePurchase> _nonConsumedPurchases = null;
    

    void InventorySucceeded(List<GooglePurchase> zPurchases, List<GoogleSkuInfo> zSkus)
    {
        // Android only fall-back : If there is anything in the inventory but not in the
        // pending purchase list, it may have been purchased before the game was uninstalled and
        // not consumed. Add them to our latest list so we can get a dodgy receipt if we don't
        // recognise them
        _nonConsumedPurchases = zPurchases;
        // Reloads the pending file first, so _pendingDict holds what earlier sessions saved before
        // owned items are merged in.
        LoadPendingPurchases();

        DebugLog( string.Format( "IAP : Inventory. {0} purchases, {1} skus", zPurchases.Count, zSkus.Count ) );
        foreach (GooglePurchase p in zPurchases) 
        {
            DebugLog(string.Format("IAP : {0}, {1}", p.productId, p.purchaseState));
            // Keyed by productId: an owned item already pending is only marked; an unknown one
            // gets a new Consuming entry built from the store's data.
            if (_pendingDict.ContainsKey(p.productId))
            {
                DebugLog("   IAP : This product is in the pending list, should be deleted now.");
                _pendingDict[p.productId].InPuchasedList = true;
            }
            else
            {
                DebugLog("   IAP : This product not in the pending list, adding it now.");
                _pendingDict[p.productId] = new ShopPurchase(p);
                _pendingDict[p.productId].InPuchasedList = true;
            }
        }

        // Updating ShopPurchases to see if they are part of the plugin's purchased list or not.
        // If not, the items weren't consumed properly before, make sure we add it back into the plugin for consuming
        foreach (KeyValuePair<string, ShopPurchase> pair in _pendingDict)
        {
            ShopPurchase purchase = pair.Value;
            // Entries from the file that the store did not report are re-registered with the
            // plugin from their saved JSON.
            if (!purchase.InPuchasedList)
            {
                DebugLog(string.Format("IAP : Pending purchase not recognised by Prime31, adding to plugin so it can be consumed : {0}", purchase._OriginalJson));
                GoogleIAB.addPendingPurchase(purchase._OriginalJson);
            }
        }
        
        // Products are built in ShopList order and only for IDs the store returned; store SKUs not
        // in the list are dropped. Example: list [a, b, c], store returns b and d, so _products
        // holds only b. AllProductIDs must not repeat an ID, since Dictionary.Add throws on a
        // duplicate key.
        _products = new Dictionary<string, IAPProduct>();
        foreach (string sku in ShopList.Instance.AllProductIDs)
        {            
            foreach (GoogleSkuInfo s in zSkus)
            {
                if (string.Compare(sku, s.productId) == 0)
                {
                    _products.Add(sku, new IAPProduct(s));
                    break;
                }
            }
        }
        if (_products == null || _products.Count == 0)
        {
            _state = eState.PROBLEM_ENCOUNTERED;
        }
        else if (_pendingDict.Count > 0)
        {
            // The reason this is here is if we don't want to allow users to accumulate purchased but unconsumed purchases
            // as even if they are stored in GooglePurchasePreferences, if the app is removed it will lose it and user gets
            // accumulation ability back 
            DebugLog("IAP : Consuming purchase in the pending list : " + _pendingDict.First().Key);
            // Only one pending item is consumed here; when its consume finishes, ReceiptValidation
            // consumes the next, so the queue drains one per round trip. Which key comes first is
            // whatever the dictionary's enumeration yields.
            ConsumeProduct(_pendingDict.First().Key);
            _state = eState.PURCHASING_PRODUCT;
        }
        else
        {
            _state = eState.READY_TO_PURCHASE;
        }
        UpdateStatus();
    }

    /// <summary>
    /// After this, billing is marked supported and _products is still null on a first attempt, so
    /// the next TabSelected call re-queries the inventory.
    /// </summary>
    void InventoryFailed(string zError)
    {
        DebugLog( "IAP : Failed to get the inventory : " + zError);
        _state = eState.PROBLEM_ENCOUNTERED;        
        UpdateStatus();
    }

    //
    // Billing set up
    //

    // Android doesn't supply us with error code enums so we have to convert it manually
    enum IAB_ErrorCode
    {
        /// <summary>
        /// These ordinals are local; the plugin's codes are -1001 to -1010, and
        /// GetErrorCodeFromString maps each one to a name here.
        /// </summary>
        OK                        = 0,
        InitException             = 1,
        BadResponse               = 2,
        VerificationFailure       = 3,
        SendIntentFailure         = 4,
        UserCancelled             = 5,
        UnknownPurchaseResponse   = 6,
        MissingToken              = 7,
        UnknownError              = 8,
        SubscriptionsNotAvailable = 9,
        InvalidConsumptionAttempt = 10
    }

    /// <summary>
    /// Takes the text after the first colon as an integer: "x:-1005" gives UserCancelled, and
    /// "a:-1003:b" gives VerificationFailure since later fields are ignored. With no colon,
    /// split[1] throws and is caught as -2; -2, a literal -1 and any unlisted code all log and
    /// return UnknownError. Callers only log the result.
    /// </summary>
    IAB_ErrorCode GetErrorCodeFromString(string zError)
    {
        string[] split = zError.Split( new char[] { ':' } );
        int errorCode = -1;
        try
        {
            errorCode = Convert.ToInt32( split[ 1 ] );
        }
        catch
        {
            errorCode = -2;
        }

        switch( errorCode )
        {
            case -2:
            case -1:
                DebugLog("Coudln't convert error string to a code : " + zError);
                return IAB_ErrorCode.UnknownError;
            case 0:
                return IAB_ErrorCode.OK;
            case -1001:
                return IAB_ErrorCode.InitException;
            case -1002:
                return IAB_ErrorCode.BadResponse;
            case -1003:
                return IAB_ErrorCode.VerificationFailure;
            case -1004:
                return IAB_ErrorCode.SendIntentFailure;
            case -1005:
                return IAB_ErrorCode.UserCancelled;
            case -1006:
                return IAB_ErrorCode.UnknownPurchaseResponse;
            case -1007:
                return IAB_ErrorCode.MissingToken;
            case -1008:
                return IAB_ErrorCode.UnknownError;
            case -1009:
                return IAB_ErrorCode.SubscriptionsNotAvailable;
            case -1010:
                return IAB_ErrorCode.InvalidConsumptionAttempt;
            default:
                DebugLog("Unknown code " + errorCode + " : " + zError);
                return IAB_ErrorCode.UnknownError;
        }
    }

    /// <summary>
    /// True only after BillingSupported; TabSelected uses it to decide whether a re-query makes
    /// sense.
    /// </summary>
    bool _androidBillingSupported = false;

    void BillingNotSupported(string zError)
    {
        // PAYMENTS_DISABLED does not block input, so the shop stays usable while showing the
        // message.
        Debug.LogError("IAP : billing not supported error : " + zError );
        _state = eState.PAYMENTS_DISABLED;
        _androidBillingSupported = false;
        UpdateStatus();
    }

    void BillingSupported()
    {
        _androidBillingSupported = true;
        RequestProductInfo();
    }

    //
    // Product info
    //

    void RequestProductInfo()
    {
        DebugLog("IAP : Requesting product info");
        // Queries every ShopList ID; the reply lands in InventorySucceeded or InventoryFailed, and
        // the state is set straight after so the overlay shows the loading text meanwhile.
        GoogleIAB.queryInventory(ShopList.Instance.AllProductIDs.ToArray());
        _state = eState.REQUESTING_PRODUCT_INFO;
        UpdateStatus();
    }

    /// <summary>
    /// Builds _products from a plain product list, matched in ShopList order like
    /// InventorySucceeded, without touching pending purchases: null or no matching ID gives
    /// PROBLEM_ENCOUNTERED, otherwise READY_TO_PURCHASE.
    /// </summary>
    void ReceivedProductInfo( List<IAPProduct> zProducts )
    {
        if ( zProducts == null )
        {
            DebugLog("IAP : Product list is NULL!");
            _products = null;
        }
        else
        {
            DebugLog( string.Format( "IAP : Got {0} products :-", zProducts.Count ) );
            foreach ( IAPProduct p in zProducts )
            {
                DebugLog( "  IAP : Product = " + p.productId + ". Price = " + p.price + ". Currency code = " + p.currencyCode );
            }

            DebugLog( "IAP : Matching received products with in the ShopList asset..." );
            _products = new Dictionary<string, IAPProduct>();
            foreach ( string productID in ShopList.Instance.AllProductIDs )
            {
                foreach ( IAPProduct product in zProducts )
                {
                    if ( string.Compare( productID, product.productId ) == 0 )
                    {
                        _products.Add( productID, product );
                        break;
                    }
                }
            }
        }

        if ( _products == null || _products.Count == 0 )
        {
            _state = eState.PROBLEM_ENCOUNTERED;
        }
        else
        {
            _state = eState.READY_TO_PURCHASE;
        }
        UpdateStatus();
    }

    //
    // Purchase request
    //

	public void PurchaseCallback(bool zSuccess)
	{
		// Success goes straight to ReceiptValidation with the _itemToPurchase and token fields
		// already set, without a consume step; failure returns to ready.
		if (zSuccess)
        {
            StartCoroutine(ReceiptValidation());
        }
        else
        {
            DebugLog("IAP : Purchase failed : " + _itemToPurchase);
            _state = eState.READY_TO_PURCHASE;
            UpdateStatus();
        }
	}

    //
    // Purchase response
    //

    // Required for checking purchases during processing
    string _purchaseTokenOrReceipt;
    string _transactionIdentifier;

    void GooglePurchaseSucceeded(GooglePurchase zPurchase)
    {
        DebugLog("IAP : Purchase successful, stored receipt, waiting for purchase to be consumed...");

        // Kept for ReceiptValidation; GoogleConsumeSucceeded later overwrites both with the
        // consumed purchase's values.
        _purchaseTokenOrReceipt = zPurchase.purchaseToken;
        _transactionIdentifier = zPurchase.orderId;

		AdXTracking.SendAdXReceipt(_products[zPurchase.productId].price, _products[zPurchase.productId].currencyCode, zPurchase.purchaseToken, zPurchase.signature);

        // The purchase is written to disk before consuming, so if the app stops before the consume
        // finishes, the next inventory pass finds it in the file. Because the key is the product
        // ID, a second purchase of the same product replaces the earlier entry.
        _pendingDict[ zPurchase.productId ] = new ShopPurchase(zPurchase);

        SavePendingPurchases();

        ConsumeProduct(zPurchase.productId);
    }

    void ConsumeProduct(string zProductID)
    {
        // The consume callbacks and ReceiptValidation read _itemToPurchase, so it is set before
        // the request; with an empty ID the request is skipped and only a log entry is made.
        _itemToPurchase = zProductID;
        if (_itemToPurchase != string.Empty)
        {
            GoogleIAB.consumeProduct(zProductID);
        }
        else
        {
            DebugLog("IAP : Not consuming product as it's not in the shop list! " + zProductID);
        }
    }

    void GooglePurchaseFailed(string zError)
    {
        IAB_ErrorCode e = GetErrorCodeFromString( zError );
        DebugLog("IAP : Purchase failed. " + zError + " : " + e);
        // A failed or cancelled purchase returns to READY_TO_PURCHASE; nothing was added to the
        // pending list.
        _state = eState.READY_TO_PURCHASE;
        UpdateStatus();
    }

    void GoogleConsumeSucceeded(GooglePurchase zPurchase)
    {
        DebugLog("IAP : Purchase consumed, starting receipt verification...");
        // Removed and saved before validation starts, so the file no longer lists an item once the
        // store has consumed it.
        _pendingDict.Remove( zPurchase.productId );
        SavePendingPurchases();

        _purchaseTokenOrReceipt = zPurchase.purchaseToken;
        _transactionIdentifier = zPurchase.orderId;
        StartCoroutine(ReceiptValidation());
    }

    void GoogleConsumeFailed(string zError)
    {
        IAB_ErrorCode e = GetErrorCodeFromString( zError );
        DebugLog("IAP : Consume failed. " + zError + " : " + e);
        // A failed consume leaves the entry in _pendingDict and on disk, so the next inventory
        // pass consumes it again.
        _state = eState.READY_TO_PURCHASE;
        UpdateStatus();
    }

    //
    // (NOT IAP SPECIFIC)
    // 

    void DebugLog( string msg )
    {
        // Rich-text colour tags make these lines stand out in the Unity console.
        Debug.Log("<color=yellow>" + msg + "</color>");
    }

    /// <summary>
    /// Coroutine run after each successful consume or purchase callback: it stores the receipt,
    /// reports analytics, shows the purchase popup, saves game data and waits for that save before
    /// moving on. _itemToPurchase must be a key of _products, or the first lookup throws before
    /// anything is reported.
    /// </summary>
    IEnumerator ReceiptValidation()
    {
        DebugLog("IAP : Beginning validation Sequence");

        IAPProduct product = _products[ _itemToPurchase ];

        string gameArea = PrefabSingleton<ShopPrefab>.Instance._ShopController.CurrentScreen;
        // Doubled braces are literal braces: product "gems_small" with token "abc" gives
        // {"productId":"gems_small","purchaseToken":"abc"}.
        string receipt = string.Format( "{{\"productId\":\"{0}\",\"purchaseToken\":\"{1}\"}}", _itemToPurchase, _purchaseTokenOrReceipt );

        ServerReceipts.Instance.StoreReceipt(eReceiptType.GoogleIAP, receipt);
        WA.iap_completed(gameArea, product.currencyCode, product.price, product.productId, _transactionIdentifier, _purchaseTokenOrReceipt, MapSaveGame.Instance.HighestMapUnlocked, MapSaveGame.Instance.HighestCompletedStoryMatchIndex(MapSaveGame.Instance.HighestMapUnlocked));

        // Popup congratulations
        PrefabSingleton<ShopPrefab>.Instance._ShopController.PurchaseCompleted( _itemToPurchase );

        // The PlayerPrefs flag makes first_time_sale fire once until PlayerPrefs is cleared; every
        // purchase also sends sale.
        if (PlayerPrefs.GetInt("first_time_sale_value", 0) == 0)
        {
            WarriorsAdx.SendAdXEvent ("first_time_sale", product.price, product.currencyCode);
            PlayerPrefs.SetInt ("first_time_sale_value", 1);
        }

        WarriorsAdx.SendAdXEvent("sale", product.price, product.currencyCode);

        DebugLog( "IAP : Saving game data" );
        SaveGame.Instance.SaveAllGameData();

        // Polls once per frame until the save finishes; the server result only changes the log
        // message, not the flow.
        while ( SaveGame.Instance.IsSaveInProgress ) { yield return null; }

        if ( SaveGame.Instance.DidLastServerSaveSucceed == true )
        {
            DebugLog( "IAP : User purchased :" + _itemToPurchase );
        }
        else
        {
            DebugLog( "IAP : User purchased " + _itemToPurchase + " gems BUT the server-side receipt validation failed with error: " + SaveGame.Instance.LastServerSaveError );
        }

        // If we need to consume another one, do so.
        if (_pendingDict.Count > 0)
        {
            // Same drain step as in InventorySucceeded: consuming the next key loops back here
            // through GoogleConsumeSucceeded until the dictionary is empty.
            DebugLog("IAP : Consuming purchase in the pending list : " + _pendingDict.First().Key);
            ConsumeProduct(_pendingDict.First().Key);
            _state = eState.PURCHASING_PRODUCT;
        }
        else
        {
            _state = eState.READY_TO_PURCHASE;
        }
        UpdateStatus();
    }
    
	public void PurchaseItem(string productID)
    {
        // Without product info nothing is bought; in the editor the shop is still told the
        // purchase completed.
        if (_products == null)
        {
            if (Application.isEditor)
            {
                PrefabSingleton<ShopPrefab>.Instance._ShopController.PurchaseCompleted( productID );
            }
            
            DebugLog( "IAP : Invalid product index, or no product info available!" );
            return;
        }
        
        _itemToPurchase = productID;

        // A product still pending is consumed instead of bought, which runs the usual consume and
        // validation path for the earlier purchase.
        if (_pendingDict.ContainsKey(productID))
        {
            DebugLog("IAP : Trying to purchase something that hasn't been consumed, so consuming it instead.");
            ConsumeProduct(productID);
        }
        else
        {
            GoogleIAB.purchaseProduct(productID, "consume");
        }
        _state = eState.PURCHASING_PRODUCT;
        UpdateStatus();
    }

    //
    // Pending purchase list
    //

    // Dictionary of pending purchases in case it causes a crash where we haven't verified them with the server or by some other further action

    Dictionary<string, ShopPurchase> _pendingDict;

    /// <summary>
    /// Same record-and-save step as GooglePurchaseSucceeded: one Consuming entry per product ID,
    /// replacing any earlier one.
    /// </summary>
    void AddPendingPurchase(GooglePurchase zPurchase)
    {
        _pendingDict[ zPurchase.productId ] = new ShopPurchase( zPurchase );
        SavePendingPurchases();
    }

    /// <summary>
    /// Validated removes the entry; any other status is written onto the existing entry, and the
    /// indexer throws if the product has none. Every change is saved at once.
    /// </summary>
    void UpdatePendingPurchase( string zProductId, ShopPurchase.Status zStatus )
    {
        if ( zStatus == ShopPurchase.Status.Validated )
        {
            _pendingDict.Remove( zProductId );
        }
        else
        {
            _pendingDict[ zProductId ]._Status = zStatus;
        }
        SavePendingPurchases();
    }

    /// <summary>
    /// Resolves to the PendingPurchases file inside Unity's persistent data folder.
    /// </summary>
    string PendingPurchasesFileName { get { return string.Format( "{0}/{1}", Application.persistentDataPath, "PendingPurchases" ); } }

    /// <summary>
    /// Always replaces _pendingDict: an empty dictionary when no file exists, otherwise the
    /// product-ID-keyed JSON that SavePendingPurchases wrote.
    /// </summary>
    void LoadPendingPurchases()
    {
        _pendingDict = new Dictionary<string, ShopPurchase>();
        if ( File.Exists( PendingPurchasesFileName ) == true )
        {
            TextReader reader = new StreamReader( PendingPurchasesFileName );
            string saveData = reader.ReadToEnd();
            DebugLog("IAP : PendingPurchases \n" + saveData);
            reader.Close();

            // Read the data back
            JsonReaderSettings settings = new JsonReaderSettings();
            JsonReader loader = new JsonReader( saveData, settings );
            _pendingDict = loader.Deserialize( typeof( Dictionary<string, ShopPurchase> ) ) as Dictionary<string, ShopPurchase>;
        }
    }

    /// <summary>
    /// Writes the whole dictionary as compact JSON and overwrites the file, so after each call the
    /// file mirrors _pendingDict.
    /// </summary>
    void SavePendingPurchases()
    {
        StringBuilder jsonBuilder = new StringBuilder();
        JsonWriterSettings settings = new JsonWriterSettings();
        settings.PrettyPrint = false;
        settings.AddTypeConverter( new VectorConverter() );
        settings.AddTypeConverter( new ObscuredConverter() );
        JsonWriter saveWriter = new JsonWriter( jsonBuilder, settings );
        saveWriter.Write( _pendingDict );

        TextWriter writer = new StreamWriter( PendingPurchasesFileName );
        writer.Write( jsonBuilder.ToString() );
        writer.Close();
    }

}
