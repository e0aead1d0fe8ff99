namespace MelbeVio.ServiceBus.Data.Model.Messages.Canonical
{
    /// <summary>
    /// The feedback canonical model of the aleph integration: the same fields as FeedbackMessage.
    /// </summary>
    public class FeedbackAlephMessage : FeedbackMessage
    {
    }
}
