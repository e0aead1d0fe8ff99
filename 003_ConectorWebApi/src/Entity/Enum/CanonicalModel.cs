/*
 * Lists the canonical message models, each pinned to an explicit integer so stored or serialized
 * numbers stay fixed, with Undefined as 0 and therefore the default value. CanonicalModelFactory
 * converts these members to and from string names. In that conversion each Kit member prints as
 * its base model's name, for example skuKit as "sku".
 */
using System;

namespace ConectorWebApi.Entity.Enum
{
    public enum CanonicalModel
    {
        Undefined = 0,
        barcode = 1,
        customerCreditsCustomer = 2,
        customerCredits = 3,
        customerInRequest = 4,
        customer = 5,
        feedback = 6,
        fulfillmentExceptionCancelation = 7,
        fulfillmentExceptionRefund = 8,
        fulfillmentExceptionReturn = 9,
        fulfillmentItem = 10,
        fulfillmentLocation = 11,
        fulfillmentStatus = 12,
        fulfillmentTreatmentItem = 13,
        fulfillmentTreatment = 14,
        stock = 15,
        orderContactAddress = 16,
        orderCustomerContact = 17,
        orderCustomer = 18,
        orderInRequest = 19,
        orderItems = 20,
        order = 21,
        orderPayments = 22,
        orderPaymentStatus = 23,
        paymentRequest = 24,
        price = 25,
        product = 26,
        sku = 27,
        salesman = 28,
        location = 29,
        orderCancellation = 30,
        dumpRequest = 31,
        priceKit = 32,
        productKit = 33,
        skuKit = 34,
        stockKit = 35,
    }
}
