/*
 * File kinds, with None as the zero default before Zip.
 */
using System;

namespace ServiceMonitor.Enum
{
    public enum FileType
    {
        None,
        Zip
    }
}
