/*
 * Three job kinds, implicitly numbered 0, 1 and 2 in declaration order.
 */
using System;

namespace ConectorWebApi.Entity.Enum
{
    public enum JobType
    {
        VerifServiceMonitor,
        VerifServiceMonitorMongoDB,
        VerifServiceMonitorServiceConector
    }
}
