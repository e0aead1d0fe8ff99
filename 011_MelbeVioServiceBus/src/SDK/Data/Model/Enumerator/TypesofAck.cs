/*
 * An acknowledgement is SUCCESS or ERROR; SUCCESS is zero, the default.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypesofAck
    {
        SUCCESS,
        ERROR
    }
}
