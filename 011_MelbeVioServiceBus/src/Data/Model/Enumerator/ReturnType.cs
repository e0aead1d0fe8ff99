/*
 * A return is either a REFUND or an EXCHANGE; REFUND is the default.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum ReturnType
    {
        REFUND,
        EXCHANGE
    }
}
