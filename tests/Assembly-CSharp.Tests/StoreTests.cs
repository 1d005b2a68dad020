/*
 * Checks that an IAPTransaction built from a GooglePurchase takes its fields from the purchase
 * JSON and the signature. It also checks that the transaction survives a JsonFx write and read as
 * a dictionary keyed by purchase token.
 */
using System.Collections.Generic;
using System.Text;
using JsonFx.Json;
using Xunit;

namespace Tests
{
    public class StoreTests
    {
        [Fact]
        public void ATransactionMadeFromAStorePurchaseCarriesItsDetails()
        {
            const string json = "{\"orderId\":\"GPA.1234\",\"productId\":\"gold_pack\",\"purchaseToken\":\"tok-99\",\"purchaseState\":0}";
            // The purchase token becomes the receipt and the order id becomes the identifier.
            IAPTransaction transaction = new IAPTransaction(new GooglePurchase(json, "sig=="));

            Assert.Equal("gold_pack", transaction.productId);
            Assert.Equal("tok-99", transaction.transactionReceipt);
            Assert.Equal("GPA.1234", transaction.transactionIdentifier);
            Assert.Equal("sig==", transaction.transactionSignature);
            Assert.Equal(json, transaction.originalJson);

            // kept as the store's pending purchases are, and read back with its fields
            StringBuilder written = new StringBuilder();
            new JsonWriter(written, new JsonWriterSettings()).Write(new Dictionary<string, IAPTransaction> { { "tok-99", transaction } });
            IAPTransaction read = ((Dictionary<string, IAPTransaction>)new JsonReader(written.ToString(), new JsonReaderSettings()).Deserialize(typeof(Dictionary<string, IAPTransaction>)))["tok-99"];
            // Comparing tuples checks the three fields that are read back in a single assertion.
            Assert.Equal((transaction.productId, transaction.transactionReceipt, transaction.originalJson), (read.productId, read.transactionReceipt, read.originalJson));
        }
    }
}
