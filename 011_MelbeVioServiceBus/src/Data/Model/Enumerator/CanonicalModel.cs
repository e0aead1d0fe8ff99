/*
 * Names the canonical models the bus handles, from catalog and stock data to orders, fulfillment
 * exceptions, payments and kits, plus a few broad markers such as All_Models. Values follow
 * declaration order from zero, so inserting a member shifts every later number. Where a model is
 * written by name, as Schedulers does, the exact spelling and case of each member must match the
 * stored JSON.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum CanonicalModel
    {
        /// <summary>
        /// Undefined is member zero, so an unset field reads as Undefined.
        /// </summary>
        Undefined,

        barcode,

        customerCreditsCustomer,

        customerCredits,

        customerInRequest,

        customer,

        feedback,

        fulfillmentExceptionCancelation,

        fulfillmentExceptionRefund,

        fulfillmentExceptionReturn,

        fulfillmentItem,

        fulfillmentLocation,

        fulfillmentStatus,

        fulfillmentTreatmentItem,

        fulfillmentTreatment,

        stock,

        orderContactAddress,

        orderCustomerContact,

        orderCustomer,

        orderInRequest,

        orderItems,

        order,

        orderPayments,

        orderPaymentStatus,

        paymentRequest,

        price,

        product,

        sku,

        salesman,

        location,

        orderCancellation,

        dumpRequest,

        priceKit,

        productKit,

        skuKit,

        stockKit,

        carrierOrderNotify,

        orderTreatment,

        orderException,

        SimpleMessage,

        All_Models,

        APOLLO_ID,

        beltaroIntegration,

        Canonical_Web,

        TYPE_MOVIMENTO,

        Accounting
    }
}
