/*
 * Lists currency codes; BRL is the only member and so the default.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypesOfCurrency
    {
        BRL
    }
}
