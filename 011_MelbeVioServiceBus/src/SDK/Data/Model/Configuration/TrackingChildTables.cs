namespace MelbeVio.ServiceBus.SDK.Data.Model.Configuration
{
    /// <summary>
    /// A child table tracked with its parent.
    /// </summary>
    public class TrackingChildTables
    {
    }
}
