namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// A canonical model kept as the bus carries it: every field it holds goes back out unchanged.
    /// </summary>
    public abstract class RecordMessage : MessagePart, ICanonicalModel
    {
    }
}
