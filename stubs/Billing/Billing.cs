// Stand-in for the store plug-ins (Prime31's IAP and GoogleIAB; not their code). Billing is not
// rebuilt: the store answers unpaid. Products that are asked for are listed, with no price known;
// every purchase fails as a store fails a purchase that was not paid, nothing is owned, and no
// purchase can be inserted or consumed.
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

    public GoogleSkuInfo(string productId)
    {
        this.productId = productId;
        title = productId;
        description = "";
        price = "";
        priceCurrencyCode = "";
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
        formattedPrice = sku.price;
    }
}

public static class GoogleIABManager
{
    public static event Action billingSupportedEvent;
    public static event Action<string> billingNotSupportedEvent;
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
    public static event Action<string> consumePurchaseFailedEvent;
    public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
    public static event Action<string> queryInventoryFailedEvent;

    internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
    internal static void PurchaseFailed(string error) { purchaseFailedEvent?.Invoke(error); }
    internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }
    internal static void InventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
}

public static class GoogleIAB
{
    public static void init(string publicKey) { GoogleIABManager.BillingSupported(); }

    public static void unbindService() { }

    public static void queryInventory(string[] skus)
    {
        GoogleIABManager.InventorySucceeded(new List<GooglePurchase>(), skus.Select(sku => new GoogleSkuInfo(sku)).ToList());
    }

    public static void purchaseProduct(string sku, string developerPayload)
    {
        GoogleIABManager.PurchaseFailed("Purchase of " + sku + " failed: payment declined");
    }

    public static void consumeProduct(string sku)
    {
        GoogleIABManager.ConsumeFailed("Consume of " + sku + " failed: item not owned");
    }

    public static void addPendingPurchase(string originalJson) { }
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
        completionHandler(productIds.Select(id => new IAPProduct(new GoogleSkuInfo(id))).ToList());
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
