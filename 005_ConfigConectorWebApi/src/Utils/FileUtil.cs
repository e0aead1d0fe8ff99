/*
 * Reads and writes JSON configuration files. The three Default methods build their path as
 * Environment.CurrentDirectory plus a string that begins with a separator, such as the ones
 * MethodUtil returns, and they hide every failure: a read gives an empty wrapper and a failed
 * write does nothing. The generic pair works on a given path and lets errors through, and
 * WriteFileJson merges into the existing file instead of overwriting it.
 */
using ConfigConectorWebApi.Model.Conector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;


namespace ConfigConectorWebApi.Utils
{
    public static class FileUtil
    {
        /// <summary>
        /// Never returns null: a missing file, text that deserializes to null, or any exception
        /// gives a new wrapper whose Schedulers list is still null.
        /// </summary>
        public static ListSchedulerConectorModel ReadFileScheduleDefault(string path)
        {
            try
            {
                ListSchedulerConectorModel listModel = new ListSchedulerConectorModel();
                // Plain concatenation, not Path.Combine: a current directory of C:\app and a path
                // of \DefaultJson\Schedules\x.json give C:\app\DefaultJson\Schedules\x.json, while
                // a path without its leading separator would join as C:\appDefaultJson...
                if (File.Exists(Environment.CurrentDirectory + path))
                {
                    listModel = JsonConvert.DeserializeObject<ListSchedulerConectorModel>(File.ReadAllText(Environment.CurrentDirectory + path));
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
                return new ListSchedulerConectorModel();
            }
            finally
            {
            }
        }
        
        /// <summary>
        /// Overwrites the whole file with the list serialized as a bare JSON array. Any exception,
        /// such as a missing folder, is swallowed, so the caller gets no signal.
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
        /// Same pattern as ReadFileScheduleDefault: the result is never null, but its Apis list can
        /// be.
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
    

        /// <summary>
        /// A file of another program: the folder set under settingKey in the program's config,
        /// the working directory when none is set.
        /// </summary>
        public static string GetPathFileSetting(string settingKey, string fileName)
        {
            return Path.Combine(ConfigurationManager.AppSettings[settingKey] ?? ".", fileName);
        }

        /// <summary>
        /// A missing file gives a new model. A file that does not parse throws, so that a save
        /// never replaces it with an empty one.
        /// </summary>
        public static T ReadFileJson<T>(string path) where T : new()
        {
            if (!File.Exists(path))
                return new T();
            // A file holding the literal null is caught by ?? and replaced by a new T.
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) ?? new T();
        }

        /// <summary>
        /// Writes the model over the file's JSON: keys the model lacks stay, lists are replaced
        /// whole.
        /// </summary>
        public static void WriteFileJson(object model, string path)
        {
            JObject json = File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
            // With MergeNullValueHandling.Merge, a null in the model writes null over the file's
            // value. A property marked NullValueHandling.Ignore, such as
            // ClientConfigModel.integrationType, is left out by JObject.FromObject and so keeps
            // the file's value.
            json.Merge(JObject.FromObject(model), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Merge });
            // GetFullPath comes first so that a bare file name such as a.json still yields a
            // folder; GetDirectoryName("a.json") is empty, and CreateDirectory rejects an empty
            // path.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, json.ToString(Formatting.Indented));
        }
    }
}
