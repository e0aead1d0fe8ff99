using MelbeVio.ServiceBus.Data.Model.Engine;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    /// <summary>
    /// A record read from or written to the Apollo API; T is the record's own class.
    /// </summary>
    public interface IEntityApi<T> : IEntity where T : class
    {
    }
}
