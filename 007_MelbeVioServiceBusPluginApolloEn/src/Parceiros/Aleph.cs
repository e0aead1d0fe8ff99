using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities.Parceiros.Aleph
{
    // The Apollo records of the aleph integration; reads come in the List*Aleph wrappers.

    public class SkuAleph : ApiRecord<SkuAleph>
    {
        protected override string Wrapper => "sku";
        protected override string IdName => "skuId";
        public override IEntity[] ToObject(string json, IClientConfiguration clientConfig, Engine engine = null)
        {
            return JsonConvert.DeserializeObject<ListSkuAleph>(json)?.Skus?.ToArray() ?? new SkuAleph[0];
        }
    }

    public class PriceAleph : ApiRecord<PriceAleph>
    {
        protected override string Wrapper => "price";
        protected override string IdName => "skuId";
        public override IEntity[] ToObject(string json, IClientConfiguration clientConfig, Engine engine = null)
        {
            return JsonConvert.DeserializeObject<ListPriceAleph>(json)?.Prices?.ToArray() ?? new PriceAleph[0];
        }
    }

    public class StockAleph : ApiRecord<StockAleph>
    {
        protected override string Wrapper => "stock";
        protected override string IdName => "skuId";
        public override IEntity[] ToObject(string json, IClientConfiguration clientConfig, Engine engine = null)
        {
            return JsonConvert.DeserializeObject<ListInventoryAleph>(json)?.Inventaries?.ToArray() ?? new StockAleph[0];
        }
    }

    public class ProductAleph : ApiRecord<ProductAleph>
    {
        protected override string Wrapper => "product";
        protected override string IdName => "productId";
        public override IEntity[] ToObject(string json, IClientConfiguration clientConfig, Engine engine = null)
        {
            return JsonConvert.DeserializeObject<ListProductAleph>(json)?.Products?.ToArray() ?? new ProductAleph[0];
        }
    }

    public class FeedbackAleph : ApiRecord<FeedbackAleph>
    {
        protected override string Wrapper => "feedback";
        protected override string IdName => "feedbackId";
    }
}
