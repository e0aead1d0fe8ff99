namespace MelbeVio.ServiceBus.Data.Model.Engine.Interfaces
{
    /// <summary>
    /// The settings of one Apollo client, handed to the entities that read its replies.
    /// </summary>
    public interface IClientConfiguration
    {
    }
}
