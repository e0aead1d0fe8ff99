/*
 * System kinds, with None as the zero default value.
 */
using System;

namespace ServiceMonitor.Enum
{
    public enum SystemType
    {
        None,
        ConectorApollo
    }
}
