/*
 * Settings contract exposing a read-write MongoDB connection string and database name.
 */
namespace ConectorWebApi.Model.Interface
{
    public interface IMongoDbSettingsModel
    {
        string ConnectionString { get; set; }
        string DatabaseName { get; set; }
    }
}
