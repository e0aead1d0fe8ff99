/*
 * Lists message kinds with explicit values; changeTracking is zero, the default.
 */
using System;

namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    [Flags]
    public enum MessageType
    {
        changeTracking = 0,
        message = 1,
        feedback = 2,
        Api = 4
    }
}
