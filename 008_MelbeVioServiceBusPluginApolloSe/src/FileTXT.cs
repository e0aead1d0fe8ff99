using System;
using System.IO;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Service
{
    /// <summary>
    /// Log file housekeeping: removes the files of a folder last written more than the given
    /// number of days ago. A missing folder is left alone.
    /// </summary>
    public static class FileTXT
    {
        public static void DeleteOldFiles(string path, uint days)
        {
            if (!Directory.Exists(path))
                return;

            foreach (var file in new DirectoryInfo(path).GetFiles())
            {
                if (file.LastWriteTime < DateTime.Now.AddDays(-days))
                    file.Delete();
            }
        }
    }
}
