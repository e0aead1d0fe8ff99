/*
 * A customer is a PERSON or a COMPANY; PERSON is the default.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum TypesOfCustomer
    {
        PERSON,
        COMPANY
    }
}
