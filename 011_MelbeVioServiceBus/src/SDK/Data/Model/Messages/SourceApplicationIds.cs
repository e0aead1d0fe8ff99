namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    /// <summary>
    /// Holds one source (producer) application identifier.
    /// </summary>
    public class SourceApplicationIds
    {
        public string SourceApplicationId { get; set; }
    }
}
