namespace MelbeVio.ServiceBus.SDK.Engine.Handler
{
    /// <summary>
    /// Handles the messages of a task; named by MessageTask, which calls none of its members.
    /// </summary>
    public class MessageHandler
    {
    }
}
