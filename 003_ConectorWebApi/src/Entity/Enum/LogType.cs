/*
 * Log levels; None comes first, so it is 0 and the default.
 */
using System;

namespace ConectorWebApi.Entity.Enum
{
    public enum LogType
    {
        None,
        Info,
        Error,
        Warning,
    }
}
