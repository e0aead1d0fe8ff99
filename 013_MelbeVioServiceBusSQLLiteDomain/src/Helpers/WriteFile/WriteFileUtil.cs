/*
 * Saves an EnginesConfig as JSON to a file and reads it back. The full path is built by appending
 * the given path to the current directory as plain text with no separator, so directory C:\app and
 * path config.json give C:\appconfig.json.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.SDK.Data.Model;
using Newtonsoft.Json;
using System;
using System.IO;

namespace MelbeVio.ServiceBus.SQLLite.Domain.Helpers.WriteFile
{
    public static class WriteFileUtil
    {
        // Controle das threads e locks
        private static LockProviderV2<string> LockProvider = new LockProviderV2<string>();

        public static void WriteFileSettings(EnginesConfig engines, string path)
        {
            string json = string.Empty;
            try
            {
                json = JsonConvert.SerializeObject(engines);
                //Garante que exista o arquivo
                if (File.Exists(Environment.CurrentDirectory + path))
                {
                    //grava conteudo no arquivo
                    File.WriteAllText(Environment.CurrentDirectory + path, json);
                }
                else
                {
                    // Disposing right away releases the handle that CreateText opens, so
                    // WriteAllText can open the same file.
                    File.CreateText(Environment.CurrentDirectory + path).Dispose();
                    File.WriteAllText(Environment.CurrentDirectory + path, json);
                }
            }
            finally
            {
            }
        }

        public static EnginesConfig ReadFile(string path)
        {
            try
            {
                if (File.Exists(Environment.CurrentDirectory + path))
                {
                    //le o conteudo do arquivo
                    return JsonConvert.DeserializeObject<EnginesConfig>(File.ReadAllText(Environment.CurrentDirectory + path));
                }
                
                // A missing file yields a new default config instead of null.
                return new EnginesConfig();
            }
            finally
            {
            }
        }
    }
}
