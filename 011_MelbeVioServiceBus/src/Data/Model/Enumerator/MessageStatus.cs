/*
 * Lists message delivery stages, numbered explicitly with Created at zero.
 */
using System;

namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    [Flags]
    public enum MessageStatus
    {
        Created = 0,
        Delivering = 1,
        Delivered = 2,
        Error = 3,
        DeliveryRetry = 4 
    }
}
