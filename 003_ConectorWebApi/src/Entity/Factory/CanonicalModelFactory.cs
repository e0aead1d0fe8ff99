/*
 * Converts between CanonicalModel members and their string names in both directions, using two
 * static switch tables. The tables are not exact inverses. On output, every Kit member collapses
 * to its base name, and a few members use hyphenated names. orderPaymentStatus and dumpRequest
 * have no output name at all. On input, Kit names parse to their own members, and any unmatched or
 * null string becomes Undefined. As a result, a round trip such as stockKit → "stock" → stock can
 * lose the Kit distinction.
 */
using ConectorWebApi.Entity.Enum;

namespace ConectorWebApi.Entity.Factory
{
    /// <summary>
    /// Holds no state; both methods are static and need no instance.
    /// </summary>
    public sealed class CanonicalModelFactory
    {
        /// <summary>
        /// Maps an enum member to its name by switch; Undefined, orderPaymentStatus, dumpRequest
        /// and any undeclared cast value such as (CanonicalModel)99 match no name case and return
        /// the initial empty name.
        /// </summary>
        public static string GetNameByString(CanonicalModel model)
        {
            string name = "";

            switch (model)
            {
                case CanonicalModel.barcode:
                    name = "barcode";
                    break;
                case CanonicalModel.customerCreditsCustomer:
                    name = "customerCreditsCustomer";
                    break;
                case CanonicalModel.customerCredits:
                    name = "customerCredits";
                    break;
                case CanonicalModel.customerInRequest:
                    name = "customerInRequest";
                    break;
                case CanonicalModel.customer:
                    name = "customer";
                    break;
                case CanonicalModel.feedback:
                    name = "feedback";
                    break;
                case CanonicalModel.fulfillmentExceptionCancelation:
                    name = "fulfillmentExceptionCancelation";
                    break;
                case CanonicalModel.fulfillmentExceptionRefund:
                    name = "fulfillmentExceptionRefund";
                    break;
                case CanonicalModel.fulfillmentExceptionReturn:
                    name = "fulfillmentExceptionReturn";
                    break;
                case CanonicalModel.fulfillmentItem:
                    name = "fulfillmentItem";
                    break;
                case CanonicalModel.fulfillmentLocation:
                    name = "fulfillmentLocation";
                    break;
                case CanonicalModel.fulfillmentStatus:
                    // The name here is hyphenated rather than the member name, and
                    // GetNameByCanonicalModel accepts only this form, so "fulfillmentStatus"
                    // parses to Undefined.
                    name = "fulfillment-status";
                    break;
                case CanonicalModel.fulfillmentTreatmentItem:
                    name = "fulfillmentTreatmentItem";
                    break;
                case CanonicalModel.fulfillmentTreatment:
                    name = "fulfillmentTreatment";
                    break;
                case CanonicalModel.stock:
                // stockKit falls through to the same name as stock, so converting the name back
                // yields stock, not stockKit; price, product and sku Kits below behave the same
                // way.
                case CanonicalModel.stockKit:
                    name = "stock";
                    break;
                case CanonicalModel.orderContactAddress:
                    name = "orderContactAddress";
                    break;
                case CanonicalModel.orderCustomerContact:
                    name = "orderCustomerContact";
                    break;
                case CanonicalModel.orderCustomer:
                    name = "orderCustomer";
                    break;
                case CanonicalModel.orderInRequest:
                    name = "orderInRequest";
                    break;
                case CanonicalModel.orderItems:
                    name = "orderItems";
                    break;
                case CanonicalModel.order:
                    name = "order";
                    break;
                case CanonicalModel.orderPayments:
                    // orderPayments emits "order-payment-status", while orderPaymentStatus has no
                    // case of its own and ends in the default branch.
                    name = "order-payment-status";
                    break;
                case CanonicalModel.paymentRequest:
                    name = "paymentRequest";
                    break;
                case CanonicalModel.price:
                case CanonicalModel.priceKit:
                    name = "price";
                    break;
                case CanonicalModel.product:
                case CanonicalModel.productKit:
                    name = "product";
                    break;
                case CanonicalModel.sku:
                case CanonicalModel.skuKit:
                    name = "sku";
                    break;
                case CanonicalModel.salesman:
                    name = "salesman";
                    break;
                case CanonicalModel.orderCancellation:
                    // Hyphenated like fulfillment-status; the reverse method matches only
                    // "order-cancellation".
                    name = "order-cancellation";
                    break;
                case CanonicalModel.location:
                    name = "location";
                    break;
                // Undefined shares the default branch, leaving the name unchanged from its
                // starting value.
                case CanonicalModel.Undefined:
                default:
                    break;
            }

            return name;
        }

        /// <summary>
        /// Maps a name back to an enum member by exact, case-sensitive string match. A null string
        /// matches no case in a C# string switch, so it falls through without throwing. Example:
        /// "Stock" or null both return Undefined, while "stock" returns stock.
        /// </summary>
        public static CanonicalModel GetNameByCanonicalModel(string model)
        {
            // Stays Undefined for any input that no case below matches.
            CanonicalModel modelStr = CanonicalModel.Undefined;

            switch (model)
            {
                case "barcode":
                    modelStr = CanonicalModel.barcode;
                    break;
                case "customerCreditsCustomer":
                    modelStr = CanonicalModel.customerCreditsCustomer;
                    break;
                case "customerCredits":
                    modelStr = CanonicalModel.customerCredits;
                    break;
                case "customerInRequest":
                    modelStr = CanonicalModel.customerInRequest;
                    break;
                case "customer":
                    modelStr = CanonicalModel.customer;
                    break;
                case "feedback":
                    modelStr = CanonicalModel.feedback;
                    break;
                case "fulfillmentExceptionCancelation":
                    modelStr = CanonicalModel.fulfillmentExceptionCancelation;
                    break;
                case "fulfillmentExceptionRefund":
                    modelStr = CanonicalModel.fulfillmentExceptionRefund;
                    break;
                case "fulfillmentExceptionReturn":
                    modelStr = CanonicalModel.fulfillmentExceptionReturn;
                    break;
                case "fulfillmentItem":
                    modelStr = CanonicalModel.fulfillmentItem;
                    break;
                case "fulfillmentLocation":
                    modelStr = CanonicalModel.fulfillmentLocation;
                    break;
                case "fulfillment-status":
                    modelStr = CanonicalModel.fulfillmentStatus;
                    break;
                case "fulfillmentTreatmentItem":
                    modelStr = CanonicalModel.fulfillmentTreatmentItem;
                    break;
                case "fulfillmentTreatment":
                    modelStr = CanonicalModel.fulfillmentTreatment;
                    break;
                case "stock":
                    modelStr = CanonicalModel.stock;
                    break;
                // Kit names are accepted here even though GetNameByString never produces them, so
                // "stockKit" parses to stockKit while stockKit itself prints as "stock".
                case "stockKit":
                    modelStr = CanonicalModel.stockKit;
                    break;
                case "orderContactAddress":
                    modelStr = CanonicalModel.orderContactAddress;
                    break;
                case "orderCustomerContact":
                    modelStr = CanonicalModel.orderCustomerContact;
                    break;
                case "orderCustomer":
                    modelStr = CanonicalModel.orderCustomer;
                    break;
                case "orderInRequest":
                    modelStr = CanonicalModel.orderInRequest;
                    break;
                case "orderItems":
                    modelStr = CanonicalModel.orderItems;
                    break;
                case "order":
                    modelStr = CanonicalModel.order;
                    break;
                // Mirror of the forward mapping for orderPayments; no string parses to
                // orderPaymentStatus or dumpRequest.
                case "order-payment-status":
                    modelStr = CanonicalModel.orderPayments;
                    break;
                case "paymentRequest":
                    modelStr = CanonicalModel.paymentRequest;
                    break;
                case "price":
                    modelStr = CanonicalModel.price;
                    break;
                case "priceKit":
                    modelStr = CanonicalModel.priceKit;
                    break;
                case "product":
                    modelStr = CanonicalModel.product;
                    break;
                case "productKit":
                    modelStr = CanonicalModel.productKit;
                    break;
                case "sku":
                    modelStr = CanonicalModel.sku;
                    break;
                case "skuKit":
                    modelStr = CanonicalModel.skuKit;
                    break;
                case "salesman":
                    modelStr = CanonicalModel.salesman;
                    break;
                case "order-cancellation":
                    modelStr = CanonicalModel.orderCancellation;
                    break;
                case "location":
                    modelStr = CanonicalModel.location;
                    break;
            }

            return modelStr;
        }
    }
}
