/*
 * Pairs an AckMessage with a success flag, a response string and an exception.
 */
using System;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class AckMessageResponse
    {
        public AckMessage AckMessage;
        public bool Success { get; set; }
        public string Response;
        public Exception Exception { get; set; }
    }
}
