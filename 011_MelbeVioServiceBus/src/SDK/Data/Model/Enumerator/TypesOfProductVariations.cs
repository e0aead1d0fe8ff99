/*
 * Lists product variation kinds, matching TypesOfIDVariantOptions member for member and value for
 * value.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypesOfProductVariations
    {
        COLOR,
        SIZE,
        VOLTAGE,
        FLAVOR,
        MATERIAL
    }
}
