namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// A canonical model as the bus carries it; written from its callers.
    /// </summary>
    public class OrderPaymentStatusMessage : RecordMessage
    {
    }
}
