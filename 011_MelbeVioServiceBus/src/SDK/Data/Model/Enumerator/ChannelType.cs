/*
 * Lists the sales channels, with OTHER as the catch-all and ECOMMERCE the default.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum ChannelType
    {
        ECOMMERCE,
        MARKETPLACE,
        SHOWROOMING,
        OTHER
    }
}
