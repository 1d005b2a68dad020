/*
 * Defines store purchase states and a transaction record that the Google constructor fills by
 * copying product id, token, order id, signature and JSON into store-neutral fields.
 */
using UnityEngine;

public enum StoreKitTransactionState
{
	Purchasing = 0,
	Purchased = 1,
	Failed = 2,
	Restored = 3,
	Deferred = 4
}

public class IAPTransaction
{
	public StoreKitTransactionState transactionState;
	public string productId { get; private set; }
	public string transactionReceipt { get; private set; }
	public string transactionIdentifier { get; private set; }
	public string transactionSignature { get; private set; }
	public string originalJson { get; private set; }

	/// <summary>
	/// Leaves every string null and the state at Purchasing, the enum's zero value; the private
	/// setters mean only the Google constructor fills them.
	/// </summary>
	public IAPTransaction() {}
	public IAPTransaction( GooglePurchase transaction )
	{
		productId = transaction.productId;
		// The Google purchase token is stored as the receipt.
		transactionReceipt = transaction.purchaseToken;
		transactionIdentifier = transaction.orderId;
		transactionSignature = transaction.signature;
		originalJson = transaction.originalJson;
	}
}
