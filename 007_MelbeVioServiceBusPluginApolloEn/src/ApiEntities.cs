/*
 * Binds each record type to the JSON array that wraps its read replies (Wrapper) and to the field
 * holding its key (IdName). The parsing, key and version logic is shared in ApiRecord.
 */
namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    // The records the Apollo API reads and writes for each canonical model (EntityFactory).

    public class Customer : ApiRecord<Customer>
    {
        protected override string Wrapper => "customer";
        protected override string IdName => "customerId";
    }

    public class Sku : ApiRecord<Sku>
    {
        protected override string Wrapper => "sku";
        protected override string IdName => "skuId";
    }

    public class Price : ApiRecord<Price>
    {
        protected override string Wrapper => "price";
        /// <summary>
        /// Price and Stock are keyed by skuId, like Sku, so their ids are SKU ids.
        /// </summary>
        protected override string IdName => "skuId";
    }

    public class Stock : ApiRecord<Stock>
    {
        protected override string Wrapper => "stock";
        protected override string IdName => "skuId";
    }

    public class Product : ApiRecord<Product>
    {
        protected override string Wrapper => "product";
        protected override string IdName => "productId";
    }

    public class Order : ApiRecord<Order>
    {
        protected override string Wrapper => "order";
        protected override string IdName => "orderId";
    }

    public class Location : ApiRecord<Location>
    {
        protected override string Wrapper => "location";
        protected override string IdName => "locationId";
    }

    public class FulfillmentsStatus : ApiRecord<FulfillmentsStatus>
    {
        /// <summary>
        /// Reads the same "OrdersStatus" array as OrderCancellation but takes its key from
        /// fulfillmentId instead of orderId.
        /// </summary>
        protected override string Wrapper => "OrdersStatus";
        protected override string IdName => "fulfillmentId";
        /// <summary>
        /// With this false, records changed after today's UTC midnight still count toward the
        /// highest version. With the default true, a record changed today at 10:00 UTC is left out
        /// of the maximum.
        /// </summary>
        protected override bool WholeDays => false;
    }

    public class OrderPaymentStatus : ApiRecord<OrderPaymentStatus>
    {
        protected override string Wrapper => "orderPayment";
        /// <summary>
        /// Keyed by orderId, like Order, so a payment status shares its order's id.
        /// </summary>
        protected override string IdName => "orderId";
    }

    public class OrderCancellation : ApiRecord<OrderCancellation>
    {
        protected override string Wrapper => "OrdersStatus";
        protected override string IdName => "orderId";
    }

    public class Feedback : ApiRecord<Feedback>
    {
        protected override string Wrapper => "feedback";
        protected override string IdName => "feedbackId";
    }

    public class OrderTreatment : ApiRecord<OrderTreatment>
    {
        protected override string Wrapper => "orderTreatment";
        protected override string IdName => "treatmentId";
    }

    public class CarrierOrderNotify : ApiRecord<CarrierOrderNotify>
    {
        protected override string Wrapper => "carrierOrderNotify";
        /// <summary>
        /// Keyed by fulfillmentId, the same key FulfillmentsStatus uses.
        /// </summary>
        protected override string IdName => "fulfillmentId";
    }
}
