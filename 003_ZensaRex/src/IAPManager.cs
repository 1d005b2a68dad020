/*
 * Handles in-app purchases through the IAP wrapper and keeps each bought but unconsumed
 * transaction in a JSON file, so it can be finished on a later run. RefreshProductDetails has to
 * complete first: it waits for IAP to initialise, loads product data, then loads the pending file
 * and works through leftover purchases. PurchaseItem either retries a pending transaction or buys
 * anew, and a successful buy is saved as pending before the consume call. After a successful
 * consume and a wait for saves, receipts are stored, the pending entry is dropped, items are
 * granted, analytics are sent and SUCCESS is reported.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Linq;

public class IAPManager : PrefabSingleton<IAPManager> 
{
	public enum PurchaseResult
	{
		FAIL,
		SUCCESS,
		CANCELLED,
        DELAYED_RESULT
	}
  
    /// <summary>
    /// Product data keyed by productId; each refresh adds or overwrites entries and none are
    /// removed.
    /// </summary>
    private Dictionary<string, IAPProduct> _products = new Dictionary<string, IAPProduct>();
	private bool _requestingProducts = false;

	// We store the transactions incase a purchase fails during the consumption phase so that we can retry next time we start the game
    private Dictionary<string, IAPTransaction> _pendingDict;
    
	void Awake()
	{
		string key = "YOUR_STORE_LICENSE_KEY";
        
		IAP.init (key);
	}

    void OnDestroy()
    {

    }

	public bool HasProducts
	{
		get
		{
			return (_products != null && _products.Count > 0);
		}
	}

	public bool RequestingProducts
	{
		get
		{
			return _requestingProducts;
		}
	}

	public bool IsReady
	{
		get
		{
			return (_products != null && _products.Count > 0 && IAP.CanMakePayments);
		}
	}

	/// <summary>
	/// With no products loaded this returns a fixed fallback string; otherwise it looks productID
	/// up directly, so the ID must be one that was loaded.
	/// </summary>
	public string GetFormatedPrice(string productID)
	{
		if (HasProducts)
		{
			return _products[productID].formattedPrice;
		}

		return "£1.99";
	}

//	==================

	private void DebugLog(string msg) 
	{
		Debug.Log ("<color=yellow>" + msg + "</color>");
	}

	// Called when the exchange screen appears - we then get the product details from all the stores
	public void RefreshProductDetails(System.Action completedCallback)
	{
		// The busy overlay shown here is hidden only after the product list and leftover purchases
		// have been processed, just before completedCallback runs.
		_requestingProducts = true;

		PrefabSingleton<BusyIndicator>.Instance.Show(BusyIndicator.eStyle.FullOverlay);

		// so we need to wait for IAP to be setup before we can do this
		StartCoroutine
		(
			WaitForIAPToInitialise
			(
				delegate()
				{
					string[] productList = ProductManager.ProductStrings;

					IAP.requestProductData
					(
						productList, 
						delegate(List<IAPProduct> products)
						{
							_requestingProducts = false;

							ReceivedProductList
							(
								products,									
								delegate
								{						
									PrefabSingleton<BusyIndicator>.Instance.Hide();
									completedCallback();
								}
							);
						}
					);
				}
			)
		);
	}

	/// <summary>
	/// Polls once per frame until IAP reports it has initialised, then runs the callback on that
	/// frame.
	/// </summary>
	public IEnumerator WaitForIAPToInitialise(System.Action completedCallback)
	{
		while(!IAP.HasFinishedInitialising)
		{
			yield return null;
		}

		completedCallback();
	}

    private void ReceivedProductList(List<IAPProduct> products, System.Action completedCallback)
    {
		// We need to load the pending list first so we can fill them in as we go along
		if (products != null)
        {
			// Null products are skipped, and a repeated ID replaces the earlier entry.
			foreach(IAPProduct product in products)
            {
                if(product != null)
                {
                    _products[product.productId] = product;
                }
            }
        }

		// With no products, the pending file is not loaded and no recovery runs.
		if (_products == null || _products.Count == 0)
		{
			completedCallback();
			return;
		}

		LoadPendingPurchases();
        		
		ConsumeUnconsumedPurchases(completedCallback);
	
    }
    
    // Call this to initiate an IAP transaction, like when the user pushes a button on a "Buy Me"-themed button
    public void PurchaseItem(string productID, System.Action<PurchaseResult> completedCallback)
    {
		Debug.Log("IAPManager: Attempting to purchase bundle " + productID);

		// A null callback becomes a no-op, so the later calls need no null checks.
		if (completedCallback == null)
		{
			completedCallback = (result) => {};
		}

		PrefabSingleton<BusyIndicator>.Instance.Show(BusyIndicator.eStyle.FullOverlay);

 		// A product already in the pending list is not bought again; its stored transaction is
 		// consumed instead. _pendingDict is created only by LoadPendingPurchases, so this relies
 		// on a refresh having reached that point.
 		if (_pendingDict.ContainsKey(productID))
        {
			Debug.Log("IAPManager: Pending purchase found trying to consume");
			ConsumeProduct
			(
				productID, 
				_pendingDict[productID], 
				delegate(PurchaseResult result)
				{
					PrefabSingleton<BusyIndicator>.Instance.Hide();

					completedCallback(result);
				}
			);
        }
        else 
        {
			IAP.purchaseNonconsumableProduct
			(
                productID, 
                // Store PC response in transaction rather than productID
                delegate(IAP.Result success, IAPTransaction transaction)
				{
					PurchaseComplete
					(
						success, 
						productID, 
						transaction, 
						delegate(PurchaseResult result)
						{
							PrefabSingleton<BusyIndicator>.Instance.Hide();

							completedCallback(result);
						}
					);
				}
			);
		}
	}

	private void PurchaseComplete(IAP.Result result, string productId, IAPTransaction transaction, System.Action<PurchaseResult> completedCallback)
    {
        Debug.Log("IAPManager: Purchase Complete " + productId + " with result " + result);

		// Error shows the failed-purchase popup and reports FAIL once it is dismissed;
		// AlreadyOwned and Pending still try to consume the transaction; any other non-success
		// result reports FAIL with no popup.
		if (result != IAP.Result.Success)
		{
			switch(result)
			{
				case IAP.Result.Error:
				{
					PrefabSingleton<BusyIndicator>.Instance.Hide();
					PrefabSingleton<UIPopup>.Instance.ShowOK(SingletonAsset<GenericPopups>.Instance.GetPopup(GenericPopups.IAPPopups.PurchaseFailed), ()=>
					{
						completedCallback(PurchaseResult.FAIL);
					});
				}
				break;

				case IAP.Result.AlreadyOwned:					// Transaction already created in IAP - can still try consume it again to be safe
				case IAP.Result.Pending:						
				{
					ConsumeProduct(productId, transaction, completedCallback);
				}
				break;

				default:
				{
					completedCallback(PurchaseResult.FAIL);
				}
				break;
			}
		}
        // Post transactions to backend
		else
		{
			// Saving the transaction before consuming means a failed consume leaves it on disk,
			// where the next refresh retries it and PurchaseItem consumes it instead of buying
			// again.
			AddPendingPurchase(transaction);

			ConsumeProduct(productId, transaction, completedCallback);
        }
    }

    private void ConsumeProduct(string productID, IAPTransaction transaction, System.Action<PurchaseResult> completedCallback)
	{
		Debug.Log("IAPManager: Attemping to consume " + productID);

		IAP.consumeProduct
		(
			productID, 
			transaction, 
			delegate(IAP.Result consumeSuccess, IAPTransaction consumeTransaction)
			{
				ConsumeCompleted
				(
					consumeSuccess, 
					productID,
					consumeTransaction,
					delegate(PurchaseResult result)
					{
						completedCallback(result);
					}
				);
			}
		);
	}

	private void AddItems(string productID)
	{
		IAPBaseItem product = ProductManager.GetProduct(productID);

		product.PurchaseSucessful();
	}

	// Called when the product is consumed
	private void ConsumeCompleted(IAP.Result result, string productID, IAPTransaction transaction, System.Action<PurchaseResult> completedCallback)
	{
		if (result != IAP.Result.Success) 
		{
			Debug.Log("IAPManager: Consume failed with " + result);
			// If you consume a product twice you can get a NOT_OWNED error the second time round - stop trying to consume it and treat it as failed
            if (result == IAP.Result.NotOwned)
            {
                // Only a NotOwned result drops the pending entry; other failures keep it so a
                // later attempt can retry.
                if (_pendingDict.ContainsKey(productID))
                {
                    _pendingDict.Remove(productID);
                }
            }

			completedCallback(PurchaseResult.FAIL);
		} 
		else 
		{
			Debug.Log("IAPManager: Consume succesful " + transaction.productId);

			// Not so important but wait for any existing save to finish so we can save straight afterwards - can then be in full sync with server etc
			StartCoroutine(WaitForActiveSavesToFinish(transaction, completedCallback));
		}
	}

	/// <summary>
	/// Waits before and after its work so the purchase save doesn't overlap another save. It
	/// indexes _products by the transaction's productId, so that product must have been loaded.
	/// </summary>
	private IEnumerator WaitForActiveSavesToFinish(IAPTransaction transaction, System.Action<PurchaseResult> completedCallback)
	{
		Debug.Log("IAPManager: Waiting for any previous saves to finish");

		while(SaveGame.Instance.IsSaveInProgress)
		{
			yield return null;
		}

		Debug.Log("IAPManager: Adding receipts");

		// ServerReceipts internally handles offline queueing
		AddReceipts(_products[transaction.productId], transaction);

		// Remove the pending transaction
		ConsumedPendingPurchase(transaction);
        
		Debug.Log("IAPManager: Adding items to the save game and saving");

		// Items are granted only after the receipt is stored and the pending entry has been
		// removed and saved.
		AddItems(transaction.productId);

		Debug.Log("IAPManager: Sending analytics");

		SendAnalytics(_products[transaction.productId], transaction);

		PlayerStats.Instance.ClearActivity(false);

		Debug.Log("IAPManager: Waiting for receipts saves to finish");

		// Wait for save to finish (this should just be for the receipts - but doesn't hurt to wait for anything going on elsewhere actually)
		while(SaveGame.Instance.IsSaveInProgress)
		{
			yield return null;
		}

		// Successful purchase
		Debug.Log("IAPManager: IAP Complete");

		completedCallback(PurchaseResult.SUCCESS);
	}
	
    private void AddReceipts(IAPProduct product, IAPTransaction transaction)
    {
        // Copies the product's display fields into the record stored alongside the raw receipt and
        // transaction identifier.
        ServerReceipts.ExtraIAPData extraData = new ServerReceipts.ExtraIAPData
        {
			title = product.title,
			price = product.price,
			formattedPrice = product.formattedPrice,
			description = product.description,
			currencyCode = product.currencyCode
        };

		ServerReceipts.Instance.StoreGoogleReceipt(product.productId, transaction.transactionReceipt, transaction.transactionIdentifier, extraData);
    }
  
    private void SendAnalytics(IAPProduct product, IAPTransaction transaction)
    {
		// Note: This is meant to compare spending vs playing
		string playerLevel = "TODO";

		WA.iap_completed(playerLevel, product.currencyCode, product.price, product.productId, transaction.transactionIdentifier, transaction.transactionReceipt, MapSaveGame.Instance.HighestMapUnlocked, MapSaveGame.Instance.HighestCompletedStoryMatchIndex(MapSaveGame.Instance.HighestMapUnlocked));

		// first time sale
		if (PlayerPrefs.GetInt("first_time_sale_value", 0) == 0)
		{
			// The PlayerPrefs flag limits this event to the first successful purchase recorded in
			// this device's prefs.
			WarriorsAdjust.SendAdjustEvent(WarriorsAdjust._FirstTimeSaleToken);
			PlayerPrefs.SetInt("first_time_sale_value", 1);
		}
    }

	// Purchase Backup
    private void AddPendingPurchase(IAPTransaction transaction)
    {
		// Holds one pending transaction per product, so a newer one for the same productId
		// replaces the older; the whole dictionary is rewritten to disk.
		_pendingDict[transaction.productId] = transaction;

		SavePendingPurchases();
    }

    private void ConsumedPendingPurchase(IAPTransaction transaction)
    {
		_pendingDict.Remove(transaction.productId);

		SavePendingPurchases();
    }

    private string PendingPurchasesFileName
	{
		get
		{
			return string.Format("{0}/PendingPurchases", Application.persistentDataPath); 
		}
	}

	private void LoadPendingPurchases()
	{
		// A missing file leaves an empty dictionary; an existing one is replaced with its
		// deserialized contents.
		_pendingDict = new Dictionary<string, IAPTransaction>();

		if (File.Exists(PendingPurchasesFileName))
		{
			TextReader reader = new StreamReader(PendingPurchasesFileName);
			
			string textContents = reader.ReadToEnd();

			DebugLog("IAP : PendingPurchases \n" + textContents);

			reader.Close();

			JsonReaderSettings settings = new JsonReaderSettings();
			JsonReader jsonReader = new JsonReader (textContents, settings);
		
			_pendingDict = jsonReader.Deserialize(typeof(Dictionary<string, IAPTransaction>)) as Dictionary<string, IAPTransaction>;
		}
	}

    private void ConsumeUnconsumedPurchases(System.Action completedCallback)
	{
        LoadPendingPurchases();

		// oldPurchases starts as every pending ID, and IDs the store still lists are removed from
		// it; store purchases missing from the file become new pending entries. For example, with
		// A and B on file and B and C in the store, A is re-inserted, then A, B and C are
		// consumed.
		List<string> oldPurchases = new List<string>(_pendingDict.Keys);

		DebugLog(String.Format("IAP : Inventory. {0} purchases", IAP.androidPurchasedItems.Count));

		foreach (GooglePurchase purchase in IAP.androidPurchasedItems)
        {
			DebugLog(string.Format("IAP : {0}, {1}", purchase.productId, purchase.purchaseState));
            
			if (_pendingDict.ContainsKey(purchase.productId))
            {
				DebugLog("   IAP : This product is in the pending list, should be deleted now.");
				oldPurchases.Remove(purchase.productId);
            }
            else 
			{
                DebugLog("   IAP : This product not in the pending list, adding it now.");
                _pendingDict[purchase.productId] = new IAPTransaction(purchase);
            }
        }

		// Both lists are copies of keys, so removing pending entries during the chain doesn't
		// invalidate the enumerators; the second snapshot is taken before any insert runs.
		List<string>.Enumerator enumerator = oldPurchases.GetEnumerator();

		List<string>.Enumerator oldPurchases2 = new List<string>(_pendingDict.Keys).GetEnumerator();

		InsertPurchases
		(
			enumerator, 
			delegate()
			{
				ConsumeOutstandingPurchases
				(
					oldPurchases2,
				    completedCallback
				);
			}
		);
	}

	/// <summary>
	/// Handles one ID per call and recurses from the purchase callback, so inserts run strictly one
	/// after another; the struct enumerator passed on has already been advanced by MoveNext, so the
	/// next call continues from the following ID.
	/// </summary>
	private void InsertPurchases(List<string>.Enumerator enumerator, System.Action completedCallback)
	{
		// Loop through the oldPurchases, attempting to insert everything
		if (enumerator.MoveNext())
		{
			string purchase = enumerator.Current;

			// Each ID is re-inserted from its stored originalJson, and the outcome then goes
			// through PurchaseComplete like a fresh purchase.
			IAP.insertPurchase(_pendingDict[purchase].originalJson, delegate(IAP.Result result, IAPTransaction transaction)
				{
					PurchaseComplete(result, purchase, transaction, delegate(PurchaseResult purchaseResult)
						{
							InsertPurchases(enumerator, completedCallback);
						});
				});
		}
		else
		{
			completedCallback();
		}
	}

	private void ConsumeOutstandingPurchases(List<string>.Enumerator enumerator, System.Action completedCallback)
	{
		if (enumerator.MoveNext())
		{
			string purchase = enumerator.Current;

			// Only the product ID is passed, with no transaction; every result, success or
			// failure, moves on to the next ID.
			IAP.consumeProduct(purchase, null, delegate(IAP.Result result, IAPTransaction transaction)
				{
					ConsumeCompleted(result, purchase, transaction, delegate(PurchaseResult purchaseResult)
						{
							ConsumeOutstandingPurchases(enumerator, completedCallback);
						});
				});
		}
		else
		{
			completedCallback();
		}
	}

	private void SavePendingPurchases()
	{
		// Turns pretty printing off and adds both type converters before writing; each save
		// overwrites the file with the full dictionary.
		StringBuilder builder = new StringBuilder ();

		JsonWriterSettings settings = new JsonWriterSettings();
		settings.PrettyPrint = false;

		settings.AddTypeConverter(new VectorConverter());
		settings.AddTypeConverter(new ObscuredConverter());

		JsonWriter writer = new JsonWriter (builder, settings);
		writer.Write(_pendingDict);

		TextWriter reader = new StreamWriter(PendingPurchasesFileName);
		reader.Write(builder.ToString());
		reader.Close();
	}
}
