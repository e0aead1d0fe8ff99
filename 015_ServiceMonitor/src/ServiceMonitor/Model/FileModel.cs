/*
 * Describes one file for publishing, with its size, dates and flags held as strings. JsonIgnore
 * here is the System.Text.Json attribute, so only that serializer drops Empresa and Revenda, while
 * Newtonsoft.Json would still write them.
 */
using ServiceMonitor.Enum;
using System.Text.Json.Serialization;

namespace ServiceMonitor.Model
{
    public class FileModel
    {
        [JsonIgnore]
        public int Empresa { get; set; }
        [JsonIgnore]
        public int Revenda { get; set; }
        public string ConectorApolloName { get; set; }
        public SystemType SystemType { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string FileSize { get; set; }
        public string Extension { get; set; }
        public string DateCreate { get; set; }
        public string DatePublish { get; set; }
        public string IsPublish { get; set; }
        public string IsPublishInstall { get; set; }
        public string Active { get; set; }
    }
}
