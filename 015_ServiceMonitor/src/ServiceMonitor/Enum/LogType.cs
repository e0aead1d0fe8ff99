/*
 * Log entry severity levels, with None as the zero default.
 */
using System;

namespace ServiceMonitor.Enum
{
    public enum LogType
    {
        None,
        Info,
        Error,
        Warning
    }
}
