using System.Collections.Generic;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities.Parceiros.E_Pecas
{
    // The Apollo records of the e-pecas integration that have no class of their own: the same
    // records as the default ones.

    public class OrderEPecas : Order { }

    public class FulfillmentsStatusEPecas : FulfillmentsStatus { }

    public class FeedbackEPecas : Feedback { }
}

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    // Read replies of the e-pecas entities: {"sku":[…]}, {"price":[…]}, {"stock":[…]}, {"product":[…]}.

    public class ListSkuEPecas
    {
        [JsonProperty("sku", NullValueHandling = NullValueHandling.Ignore)]
        public List<SkuEPecas> Skus { get; set; }
    }

    public class ListPriceEPecas
    {
        [JsonProperty("price", NullValueHandling = NullValueHandling.Ignore)]
        public List<PriceEPecas> Prices { get; set; }
    }

    public class ListInventoryEPecas
    {
        [JsonProperty("stock", NullValueHandling = NullValueHandling.Ignore)]
        public List<StockEPecas> Inventaries { get; set; }
    }

    public class ListProductEPecas
    {
        [JsonProperty("product", NullValueHandling = NullValueHandling.Ignore)]
        public List<ProductEPecas> Products { get; set; }
    }
}
