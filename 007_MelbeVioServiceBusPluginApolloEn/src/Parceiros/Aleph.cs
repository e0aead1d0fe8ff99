namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities.Parceiros.Aleph
{
    // The Apollo records of the aleph integration: the same records as the default ones.

    public class SkuAleph : Sku { }

    public class PriceAleph : Price { }

    public class StockAleph : Stock { }

    public class ProductAleph : Product { }

    public class FeedbackAleph : Feedback { }
}
