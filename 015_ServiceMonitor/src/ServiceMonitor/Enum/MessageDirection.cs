/*
 * Message directions, each with an explicit fixed value from zero to three.
 */
using System;

namespace ServiceMonitor.Enum
{
    public enum MessageDirection
    {
        ChangeTracking = 0,
        Inbound = 1,
        Outbound = 2,
        Request = 3
    }
}
