/*
 * Lists the outcomes of a shop purchase attempt, with zero meaning success.
 */
namespace ShopPurchase
{
    public enum PURCHASE_RESPONSE
    {
        SUCCESS = 0,
        OFFLINE = 1,
        LOGGED_OUT = 2,
        NOT_ENOUGH_CURRENCY = 3,
        OTHER_ERROR = 4,
    }
}
