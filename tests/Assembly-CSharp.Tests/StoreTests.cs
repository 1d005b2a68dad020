using Xunit;

namespace Tests
{
    public class StoreTests
    {
        [Fact]
        public void ATransactionMadeFromAStorePurchaseCarriesItsDetails()
        {
            const string json = "{\"orderId\":\"GPA.1234\",\"productId\":\"gold_pack\",\"purchaseToken\":\"tok-99\",\"purchaseState\":0}";
            IAPTransaction transaction = new IAPTransaction(new GooglePurchase(json, "sig=="));

            Assert.Equal("gold_pack", transaction.productId);
            Assert.Equal("tok-99", transaction.transactionReceipt);
            Assert.Equal("GPA.1234", transaction.transactionIdentifier);
            Assert.Equal("sig==", transaction.transactionSignature);
            Assert.Equal(json, transaction.originalJson);
        }
    }
}
