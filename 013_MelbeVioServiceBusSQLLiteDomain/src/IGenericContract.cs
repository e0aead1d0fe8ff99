namespace MelbeVio.ServiceBus.SQLLite.Domain
{
    /// <summary>
    /// Marks the domain services that SQLLiteFlow hands out for a flow process.
    /// </summary>
    public interface IGenericContract
    {
    }
}
