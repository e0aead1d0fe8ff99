/*
 * Lists the value types an attribute can take: STRING, NUMBER or BOOLEAN.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypesOfAttributes
    {
        STRING,
        NUMBER,
        BOOLEAN
    }
}
