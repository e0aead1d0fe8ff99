/*
 * Holds a single FolderService setting, serialized under its C# name.
 */
namespace Monitor_connector.Entities
{
    public class Config
    {
        public string FolderService { get; set; }
    }
}
