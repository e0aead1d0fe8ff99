/*
 * Lists the payment methods a payment can carry, numbered by declaration order from zero, so new
 * members belong at the end.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum PaymentType
    {
        CREDITCARD,
        DEBITCARD,
        LOYALTYCARD,
        SLIP,
        TRANSFER,
        CASH,
        GIFTCARD,
        WALLET,
        CUSTOMERCREDIT,
        CUSTOM,
        FINANCING,
        DEPOSIT,
        CUSTOMCARD,
        PIX        
    }
}
