/*
 * Message delivery states, each given an explicit integer value from 0 to 4.
 */
using System;

namespace ConectorWebApi.Entity.Enum
{
    [Flags]
    public enum MessageStatus
    {
        Created = 0,

        Delivering = 1,

        Delivered = 2,

        Error = 3,

        DeliveryRetry = 4,
    }
}
