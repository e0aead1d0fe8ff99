/*
 * Message delivery lifecycle states with explicit values, starting with Created at zero.
 */
using System;

namespace ServiceMonitor.Enum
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
