namespace MelbeVio.ServiceBus.SQLLite.Repository.Interfaces
{
    /// <summary>
    /// Repository of the change-tracking contexts (the last change version read per model).
    /// </summary>
    public interface IRepoBeltaroIntegrationChangeTrackingContext
    {
    }
}
