/*
 * Lists variant option kinds, with the same five members in the same order as
 * TypesOfProductVariations.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypesOfIDVariantOptions
    {
        COLOR,
        SIZE,
        VOLTAGE,
        FLAVOR,
        MATERIAL
    }
}
