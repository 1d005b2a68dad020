// Stand-in for the store plug-ins (Prime31's IAP and GoogleIAB; not their code). Billing is not
// rebuilt: the store answers unpaid. Of the products asked for, those in store-catalogue.json
// (beside the program) are listed with its prices; a purchase is paid only when PaymentTaken
// says so, which it never does unless a test sets it, so every purchase fails as a store fails a
// purchase that was not paid. A paid purchase is owned until it is consumed. The Google plug-in's
// answers arrive as events on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace P31 { }
namespace P31RestKit { }

public enum GooglePurchaseState { Purchased, Canceled, Refunded }

/// <summary>A purchase as the store reports it: its signed JSON and what that JSON says.</summary>
public class GooglePurchase
{
    public string productId { get; private set; }
    public string orderId { get; private set; }
    public string purchaseToken { get; private set; }
    public GooglePurchaseState purchaseState { get; private set; }
    public string originalJson { get; private set; }
    public string signature { get; private set; }

    public GooglePurchase(string originalJson, string signature)
    {
        JObject json = JObject.Parse(originalJson);
        productId = (string)json["productId"];
        orderId = (string)json["orderId"];
        purchaseToken = (string)json["purchaseToken"];
        purchaseState = (GooglePurchaseState)((int?)json["purchaseState"] ?? 0);
        this.originalJson = originalJson;
        this.signature = signature;
    }
}

public class GoogleSkuInfo
{
    public string productId { get; private set; }
    public string title { get; private set; }
    public string description { get; private set; }
    public string price { get; private set; }
    public string priceCurrencyCode { get; private set; }
    /// <summary>Whether the catalogue holds the product: the store lists only those.</summary>
    internal bool Listed { get; private set; }

    public GoogleSkuInfo(string productId)
    {
        this.productId = productId;
        title = productId;
        description = "";
        price = "";
        priceCurrencyCode = "";
        string file = System.IO.Path.Combine(AppContext.BaseDirectory, "store-catalogue.json");
        if (System.IO.File.Exists(file) && JObject.Parse(System.IO.File.ReadAllText(file))[productId] is JObject listed)
        {
            Listed = true;
            title = (string)listed["title"] ?? productId;
            price = (string)listed["price"] ?? "";
            priceCurrencyCode = (string)listed["currency"] ?? "";
        }
    }
}

public class IAPProduct
{
    public string productId;
    public string title;
    public string price;
    public string description;
    public string currencyCode;
    public string formattedPrice;

    public IAPProduct(GoogleSkuInfo sku)
    {
        productId = sku.productId;
        title = sku.title;
        price = sku.price;
        description = sku.description;
        currencyCode = sku.priceCurrencyCode;
        formattedPrice = (sku.price + " " + sku.priceCurrencyCode).Trim();
    }
}

/// <summary>The plug-in's events, raised on the frame after the call that caused them, as the store's answers arrive.</summary>
public class GoogleIABManager : MonoBehaviour
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;

    static GoogleIABManager sInstance;
    static readonly Queue<Action> sAnswers = new Queue<Action>();

    static void Answer(Action answer)
    {
        if (sInstance == null)
            sInstance = new GameObject("GoogleIABManager").AddComponent<GoogleIABManager>();
        sAnswers.Enqueue(answer);
    }

    void Update()
    {
        for (int count = sAnswers.Count; count > 0; count--)
            sAnswers.Dequeue()();
    }

    internal static void BillingSupported() { Answer(() => billingSupportedEvent?.Invoke()); }
    internal static void BillingNotSupported(string error) { Answer(() => billingNotSupportedEvent?.Invoke(error)); }
    internal static void PurchaseSucceeded(GooglePurchase purchase) { Answer(() => purchaseSucceededEvent?.Invoke(purchase)); }
    internal static void PurchaseFailed(string error) { Answer(() => purchaseFailedEvent?.Invoke(error)); }
    internal static void ConsumeSucceeded(GooglePurchase purchase) { Answer(() => consumePurchaseSucceededEvent?.Invoke(purchase)); }
    internal static void ConsumeFailed(string error) { Answer(() => consumePurchaseFailedEvent?.Invoke(error)); }
    internal static void InventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { Answer(() => queryInventorySucceededEvent?.Invoke(purchases, skus)); }
}

public static class GoogleIAB
{
    /// <summary>Whether the player pays for a product when asked: never, unless a test says otherwise.</summary>
    public static Func<string, bool> PaymentTaken = productId => false;

    /// <summary>Whether this device has the store app that takes payments.</summary>
    public static bool BillingAvailable = true;

    static readonly Dictionary<string, GooglePurchase> sOwned = new Dictionary<string, GooglePurchase>();
    static readonly Dictionary<string, GooglePurchase> sSold = new Dictionary<string, GooglePurchase>();
    static int sOrders;

    public static void init(string publicKey)
    {
        if (BillingAvailable)
            GoogleIABManager.BillingSupported();
        else
            GoogleIABManager.BillingNotSupported("Billing service unavailable on device:3");
    }

    public static void unbindService() { }

    public static void queryInventory(string[] skus)
    {
        GoogleIABManager.InventorySucceeded(sOwned.Values.ToList(), skus.Select(sku => new GoogleSkuInfo(sku)).Where(sku => sku.Listed).ToList());
    }

    /// <summary>The error text says the response code after a colon, as the plug-in's does: -1005 is a cancelled payment.</summary>
    public static void purchaseProduct(string sku, string developerPayload)
    {
        if (sOwned.ContainsKey(sku))
        {
            GoogleIABManager.PurchaseFailed("Item already owned:7");
        }
        else if (!PaymentTaken(sku))
        {
            GoogleIABManager.PurchaseFailed("Payment declined:-1005");
        }
        else
        {
            int order = ++sOrders;
            string json = new JObject { ["orderId"] = "GPA.stand-in." + order, ["productId"] = sku, ["purchaseToken"] = "token-" + Guid.NewGuid(), ["purchaseState"] = 0, ["developerPayload"] = developerPayload }.ToString(Newtonsoft.Json.Formatting.None);
            GooglePurchase purchase = new GooglePurchase(json, "");
            sOwned[sku] = purchase;
            sSold[purchase.purchaseToken] = purchase;
            GoogleIABManager.PurchaseSucceeded(purchase);
        }
    }

    public static void consumeProduct(string sku)
    {
        if (sOwned.TryGetValue(sku, out GooglePurchase purchase))
        {
            sOwned.Remove(sku);
            sSold.Remove(purchase.purchaseToken);
            GoogleIABManager.ConsumeSucceeded(purchase);
        }
        else
        {
            GoogleIABManager.ConsumeFailed("Item not owned:-1010");
        }
    }

    /// <summary>A purchase this store sold and that isn't consumed is owned again; anything else is ignored.</summary>
    public static void addPendingPurchase(string originalJson)
    {
        GooglePurchase pending = new GooglePurchase(originalJson, "");
        if (pending.purchaseToken != null && sSold.TryGetValue(pending.purchaseToken, out GooglePurchase sold))
            sOwned[sold.productId] = sold;
    }
}

public static class IAP
{
    public enum Result { Success, Error, AlreadyOwned, Pending, NotOwned }

    public static bool HasFinishedInitialising { get; private set; }

    public static bool CanMakePayments { get { return true; } }

    public static List<GooglePurchase> androidPurchasedItems { get { return new List<GooglePurchase>(); } }

    public static void init(string key) { HasFinishedInitialising = true; }

    public static void requestProductData(string[] productIds, Action<List<IAPProduct>> completionHandler)
    {
        completionHandler(productIds.Select(id => new GoogleSkuInfo(id)).Where(sku => sku.Listed).Select(sku => new IAPProduct(sku)).ToList());
    }

    public static void purchaseNonconsumableProduct(string productId, Action<Result, IAPTransaction> completionHandler)
    {
        Debug.Log("IAP: purchase of " + productId + " failed: payment declined");
        completionHandler(Result.Error, null);
    }

    public static void consumeProduct(string productId, IAPTransaction transaction, Action<Result, IAPTransaction> completionHandler)
    {
        completionHandler(Result.NotOwned, null);
    }

    public static void insertPurchase(string originalJson, Action<Result, IAPTransaction> completionHandler)
    {
        completionHandler(Result.Error, null);
    }
}
