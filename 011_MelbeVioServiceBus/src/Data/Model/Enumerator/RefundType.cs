/*
 * Lists the four refund types, from GIFTCARD through OFFLINE_REFUND.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum RefundType
    {
        GIFTCARD,
        CUSTOMER_CREDIT,
        PAYMENT_VOID,
        OFFLINE_REFUND
    }
}
