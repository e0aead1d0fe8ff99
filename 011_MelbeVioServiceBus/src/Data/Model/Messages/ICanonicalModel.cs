namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    /// <summary>
    /// Marks the classes that stand for a canonical model on the bus.
    /// </summary>
    public interface ICanonicalModel
    {
    }
}
