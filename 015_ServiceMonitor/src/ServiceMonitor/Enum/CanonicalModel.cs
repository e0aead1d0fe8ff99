/*
 * Names of the canonical data entities, with Undefined as the zero default.
 */
namespace ServiceMonitor.Enum
{
    /// <summary>
    /// The values are implicit and sequential, so inserting or reordering members shifts the number
    /// of every later member. This matters wherever these values are stored or sent as integers.
    /// </summary>
    public enum CanonicalModel
    {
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
        stockKit
    }
}
