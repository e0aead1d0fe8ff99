/*
 * Persists plugin and engine settings as JSON and moves, deletes, zips and unzips files on disk.
 * The four JSON read and write methods share one lock, so their file access is serialized within
 * the process. The remaining helpers take no lock. Plugin settings are written under the
 * application base directory but read from the current working directory. Engine settings are
 * written under the current directory but read from the path exactly as given. Archives are built
 * in the temp folder and then moved into place.
 */
using ConectorWebApi.Entity.Model;
using ConectorWebApi.Entity.Model.Conector;
using Newtonsoft.Json;
using System;
using System.IO;
using System.IO.Compression;

namespace ConectorWebApi.Domain.Helpers
{
    public static class WriteFileUtil
    {
        /// <summary>
        /// Shared by all four JSON methods, so a read never overlaps a write from another thread.
        /// </summary>
        private static object lockObject = new object();
        
        public static void WriteFileSettings(PluginMonitor engine, string path)
        {
            lock (lockObject)
            {
                string json = JsonConvert.SerializeObject(engine);
                // Wraps the serialized object under a Plugin key unless that text already appears,
                // so {"A":1} becomes {"Plugin":{"A":1}}.
                if (!json.Contains("Plugin:"))
                {
                    json = "{\"Plugin\":" + json + "}";
                }
                // The path is concatenated directly onto the base directory rather than combined,
                // so callers must supply any needed separator.
                if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + path))
                {
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + path, json);
                }
                else
                {
                    File.CreateText(AppDomain.CurrentDomain.BaseDirectory + path).Dispose();
                    File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + path, json);
                }
            }
        }

        /// <summary>
        /// Returns true only when this call created the folder, and false when it already existed.
        /// </summary>
        public static bool CreateDirectoryByName(string path, string name)
        {
            var _combine = Path.Combine(path, name);
            if (!Directory.Exists(_combine))
            {
                Directory.CreateDirectory(_combine);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies and then deletes rather than moving. File.Copy without overwrite throws if the
        /// destination exists, leaving the origin in place. Returns false when the source file is
        /// missing.
        /// </summary>
        public static bool MoveFile(string OriginPath, string OriginName, string DestinationPath, string DestionationName)
        {
            var _local = Path.Combine(OriginPath, OriginName);
            var _destination = Path.Combine(DestinationPath, DestionationName);

            if (File.Exists(_local))
            {
                File.Copy(_local, _destination);
                DeleteFile(OriginPath, OriginName);
                return true;
            }
            return false;
        }

        public static bool DeleteFile(string Path, string Name)
        {
            var _combine = System.IO.Path.Combine(Path, Name);
            if (File.Exists(_combine))
            {
                File.Delete(_combine);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only removes files directly inside the folder and keeps those ending in .json.
        /// Subfolders and the folder itself remain. The result only reports whether the folder
        /// existed.
        /// </summary>
        public static bool DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                DirectoryInfo directory = new DirectoryInfo(path);
                foreach (FileInfo file in directory.GetFiles())
                {
                    // The comparison is case-sensitive, so a file named a.JSON is deleted.
                    if (file.Extension != ".json")
                        file.Delete();
                }
                return true;
            }
            return false;
        }

        public static bool CreateFromDirectoryZip(string path, string ZipPath)
        {
            try
            {
                // An existing archive is removed first because the final File.Move does not
                // overwrite.
                if (File.Exists(ZipPath))
                {
                    File.Delete(ZipPath);
                }
                
                // The zip is written outside the folder first: written inside it, it would be one of
                // the files being zipped, which is still open and fails the backup. The Updates
                // folder (earlier backups, releases, the download) stays out of it.
                string tempZip = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".zip");
                using (ZipArchive zip = ZipFile.Open(tempZip, ZipArchiveMode.Create))
                    foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                    {
                        // Backslashes become forward slashes, turning Updates\x.zip into
                        // Updates/x.zip. This makes the prefix check work on Windows and gives
                        // entries zip-style separators. Only a top-level Updates folder is
                        // excluded.
                        string entry = System.IO.Path.GetRelativePath(path, file).Replace('\\', '/');
                        if (!entry.StartsWith("Updates/"))
                            zip.CreateEntryFromFile(file, entry);
                    }
                File.Move(tempZip, ZipPath);
                return true;
            }
            catch (Exception e)
            {
                throw;
            }

        }

        /// <summary>
        /// The third argument lets extraction overwrite existing files. Any failure is rethrown
        /// rather than returning false.
        /// </summary>
        public static bool ExtractToDirectoryZip(string ZipPath, string extractPath)
        {
            try
            {
                ZipFile.ExtractToDirectory(ZipPath, extractPath, true);
                return true;
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Resolves against the current directory, which can differ from the base directory
        /// WriteFileSettings writes to. A missing file yields an empty PluginMonitor.
        /// </summary>
        private static PluginMonitor ReadFile(string path)
        {
            lock (lockObject)
            {
                if (File.Exists(Environment.CurrentDirectory + path))
                {
                    return JsonConvert.DeserializeObject<PluginMonitor>(File.ReadAllText(Environment.CurrentDirectory + path));
                }
                else
                {
                    return new PluginMonitor();
                }
            }
        }

        /// <summary>
        /// The result is true whenever the write completes, and exceptions propagate instead of
        /// returning false.
        /// </summary>
        public static bool WriteFileSettingsConfigJsonConector(Engines engine, string path)
        {
            bool _result = false;
            lock (lockObject)
            {
                string json = JsonConvert.SerializeObject(engine);
                // Applies the same wrapping as for plugins, this time under an Engine key.
                if (!json.Contains("Engine:"))
                {
                    json = "{\"Engine\":" + json + "}";
                }
                if (File.Exists(Environment.CurrentDirectory + path))
                {
                    File.WriteAllText(Environment.CurrentDirectory + path, json);
                    _result = true;
                }
                else
                {
                    File.CreateText(Environment.CurrentDirectory + path).Dispose();
                    File.WriteAllText(Environment.CurrentDirectory + path, json);
                    _result = true;
                }
            }

            return _result;
        }

        /// <summary>
        /// Unlike the write method, the path gets no directory prefix. A missing file yields a new
        /// Engines.
        /// </summary>
        public static Engines ReadFileConfigJsonConector(string path)
        {
            lock (lockObject)
            {
                if (File.Exists(path))
                {
                    return JsonConvert.DeserializeObject<Engines>(File.ReadAllText(path));
                }
                else
                {
                    return new Engines();
                }
            }
        }
    }
}
