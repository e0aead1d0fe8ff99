namespace MelbeVio.ServiceBus.Data.Model.Configuration
{
    /// <summary>
    /// Which directions of a scheduler run.
    /// </summary>
    public class Services
    {
        public bool Inbound { get; set; }
        public bool Outbound { get; set; }
        public bool feedback { get; set; }
    }
}
