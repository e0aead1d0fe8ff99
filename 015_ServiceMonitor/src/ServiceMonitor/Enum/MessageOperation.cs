/*
 * Upward and downward message operations and their delivering states, numbered explicitly.
 */
using System;

namespace ServiceMonitor.Enum
{
    public enum MessageOperation
    {
        MessageUp = 0,
        MessageDown = 1,
        MessageDownDelivering = 2,
        MessageUpDelivering = 3
        
    }
}
