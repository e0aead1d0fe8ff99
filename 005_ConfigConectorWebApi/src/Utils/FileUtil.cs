using ConfigConectorWebApi.Model.Conector;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;


namespace ConfigConectorWebApi.Utils
{
    /// <summary>
    /// Loads and saves the default schedule and API lists as JSON files. Every path is relative to
    /// the process working directory.
    /// </summary>
    public static class FileUtil
    {
        public static ListSchedulerConectorModel ReadFileScheduleDefault(string path)
        {
            try
            {
                ListSchedulerConectorModel listModel = new ListSchedulerConectorModel();
                // The path is joined to Environment.CurrentDirectory by plain concatenation, so it
                // must begin with a backslash, as the paths from MethodUtil do. The result follows
                // the working directory, not the executable's folder.
                if (File.Exists(Environment.CurrentDirectory + path))
                {
                    listModel = JsonConvert.DeserializeObject<ListSchedulerConectorModel>(File.ReadAllText(Environment.CurrentDirectory + path));
                    // Deserializing an empty file yields null. It is replaced here so callers
                    // never receive null, though Schedulers inside may still be null.
                    if (listModel == null)
                    {
                        listModel = new ListSchedulerConectorModel();
                    }
                    return listModel;
                }

                return new ListSchedulerConectorModel();
            }
            catch (Exception)
            {
                // A read or parse failure returns an empty model, so a corrupt file looks the same
                // as a missing one.
                return new ListSchedulerConectorModel();
            }
            finally
            {
            }
        }
        
        /// <summary>
        /// Writes the list itself as a JSON array, replacing any existing file. Write errors are
        /// caught and dropped, so callers get no signal either way.
        /// </summary>
        public static void WriteFileScheduleDefault(List<SchedulerConectorModel> check, string path)
        {
            try
            {
                File.WriteAllText(Environment.CurrentDirectory + path, JsonConvert.SerializeObject(check));
            }
            catch (Exception)
            {
            }
            finally
            {
            }
        }
        
        /// <summary>
        /// Same rules as ReadFileScheduleDefault: the path is joined to the working directory, and
        /// a missing, empty or unreadable file gives an empty model with Apis null.
        /// </summary>
        public static ListApisModel ReadFileApisDefault(string path)
        {
            try
            {
                ListApisModel listModel = new ListApisModel();
                if (File.Exists(Environment.CurrentDirectory + path))
                {
                    listModel = JsonConvert.DeserializeObject<ListApisModel>(File.ReadAllText(Environment.CurrentDirectory + path));
                    if (listModel == null)
                    {
                        listModel = new ListApisModel();
                    }
                    return listModel;
                }

                return new ListApisModel();
            }
            catch (Exception)
            {
                return new ListApisModel();
            }
            finally
            {
            }
        }
    }
}
