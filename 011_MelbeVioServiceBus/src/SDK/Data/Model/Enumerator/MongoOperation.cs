/*
 * Lists the five store operations: Add, Alter, Remove, Search and Save.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum MongoOperation
    {
        Add,
        Alter,
        Remove,
        Search,
        Save
    }
}
