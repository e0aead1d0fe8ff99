namespace MelbeVio.ServiceBus.Data.Model.Messages.Canonical
{
    /// <summary>
    /// The feedback canonical model of the e-pecas integration: the same fields as FeedbackMessage.
    /// </summary>
    public class FeedbackEPecasMessage : FeedbackMessage
    {
    }
}
