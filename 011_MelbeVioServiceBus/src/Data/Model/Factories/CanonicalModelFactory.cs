/*
 * Maps CanonicalModel enum values to string names and back, and picks the concrete message class
 * for a model and an engine's IntegrationType. GetName and GetNameByCanonical translate in
 * opposite directions. Kit values and the two payment values collapse onto one name, so not every
 * value round-trips. Get returns an empty typed array and GetType a fresh instance; both branch on
 * the same model and IntegrationType pairs, so the array's element type and the instance's type
 * agree. Models with no message class make both throw ApplicationException.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Data.Model.Messages;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using System;
using Canonical = MelbeVio.ServiceBus.Data.Model.Messages.Canonical;

namespace MelbeVio.ServiceBus.Data.Model.Factories
{
    /// <summary>
    /// Has only static members; sealed so no class can derive from it.
    /// </summary>
    public sealed class CanonicalModelFactory
    {

        /// <summary>
        /// Returns the string name for an enum value. Most names equal the member name, but
        /// fulfillmentStatus, the two payment values, orderCancellation, carrierOrderNotify,
        /// orderTreatment and orderException use hyphenated forms. GetNameByCanonical expects those
        /// forms.
        /// </summary>
        public static string GetName(CanonicalModel model)
        {
            // Stays empty for Undefined and for any value the switch does not list, including an
            // integer cast to the enum that matches no member.
            string result = "";

            // Stacked case labels let the kit and payment values share one body and one name.
            switch (model)
            {
                // Undefined keeps the empty string. GetNameByCanonical maps "undefined" to
                // Undefined, and "" also ends at Undefined there because no case matches it.
                case CanonicalModel.Undefined:
                    {
                        break;
                    }
                case CanonicalModel.barcode:
                    {
                        result = "barcode";
                        break;
                    }
                case CanonicalModel.customerCreditsCustomer:
                    {
                        result = "customerCreditsCustomer";
                        break;
                    }
                case CanonicalModel.customerCredits:
                    {
                        result = "customerCredits";
                        break;
                    }
                case CanonicalModel.customerInRequest:
                    {
                        result = "customerInRequest";
                        break;
                    }
                case CanonicalModel.customer:
                    {
                        result = "customer";
                        break;
                    }
                case CanonicalModel.feedback:
                    {
                        result = "feedback";
                        break;
                    }
                case CanonicalModel.fulfillmentExceptionCancelation:
                    {
                        result = "fulfillmentExceptionCancelation";
                        break;
                    }
                case CanonicalModel.fulfillmentExceptionRefund:
                    {
                        result = "fulfillmentExceptionRefund";
                        break;
                    }
                case CanonicalModel.fulfillmentExceptionReturn:
                    {
                        result = "fulfillmentExceptionReturn";
                        break;
                    }
                case CanonicalModel.fulfillmentItem:
                    {
                        result = "fulfillmentItem";
                        break;
                    }
                case CanonicalModel.fulfillmentLocation:
                    {
                        result = "fulfillmentLocation";
                        break;
                    }
                // Hyphenated, unlike the member name: fulfillmentStatus gives
                // "fulfillment-status". Passing "fulfillmentStatus" to GetNameByCanonical would
                // fall through to Undefined.
                case CanonicalModel.fulfillmentStatus:
                    {
                        result = "fulfillment-status";
                        break;
                    }
                case CanonicalModel.fulfillmentTreatmentItem:
                    {
                        result = "fulfillmentTreatmentItem";
                        break;
                    }
                case CanonicalModel.fulfillmentTreatment:
                    {
                        result = "fulfillmentTreatment";
                        break;
                    }
                // The kit value shares its base name, so stockKit gives "stock".
                // GetNameByCanonical("stock") then returns stock, not stockKit.
                case CanonicalModel.stock:
                case CanonicalModel.stockKit:
                    {
                        result = "stock";
                        break;
                    }
                case CanonicalModel.orderContactAddress:
                    {
                        result = "orderContactAddress";
                        break;
                    }
                case CanonicalModel.orderCustomerContact:
                    {
                        result = "orderCustomerContact";
                        break;
                    }
                case CanonicalModel.orderCustomer:
                    {
                        result = "orderCustomer";
                        break;
                    }
                case CanonicalModel.orderInRequest:
                    {
                        result = "orderInRequest";
                        break;
                    }
                case CanonicalModel.orderItems:
                    {
                        result = "orderItems";
                        break;
                    }
                case CanonicalModel.order:
                    {
                        result = "order";
                        break;
                    }
                // Both payment values yield "order-payment-status". GetNameByCanonical maps that
                // name to orderPayments only, so orderPaymentStatus comes back as orderPayments.
                case CanonicalModel.orderPayments:
                case CanonicalModel.orderPaymentStatus:
                    {
                        result = "order-payment-status";
                        break;
                    }
                case CanonicalModel.paymentRequest:
                    {
                        result = "paymentRequest";
                        break;
                    }
                // price and priceKit both give "price". product and sku below collapse their kit
                // values the same way.
                case CanonicalModel.price:
                case CanonicalModel.priceKit:
                    {
                        result = "price";
                        break;
                    }
                case CanonicalModel.product:
                case CanonicalModel.productKit:
                    {
                        result = "product";
                        break;
                    }
                case CanonicalModel.sku:
                case CanonicalModel.skuKit:
                    {
                        result = "sku";
                        break;
                    }
                case CanonicalModel.salesman:
                    {
                        result = "salesman";
                        break;
                    }
                // This case and those after it use hyphenated names, which GetNameByCanonical
                // matches exactly.
                case CanonicalModel.orderCancellation:
                    {
                        result = "order-cancellation";
                        break;
                    }
                case CanonicalModel.location:
                    {
                        result = "location";
                        break;
                    }
                case CanonicalModel.carrierOrderNotify:
                    {
                        result = "carrier-order-notify";
                        break;
                    }
                case CanonicalModel.orderTreatment:
                    {
                        result = "order-treatment";
                        break;
                    }
                case CanonicalModel.orderException:
                    {
                        result = "order-exception";
                        break;
                    }
            }

            // There is no default branch, so an unlisted value returns "" rather than throwing.
            return result;
        }
        /// <summary>
        /// Inverse of GetName using an exact, case-sensitive string switch, so "Order" or " order"
        /// match nothing. Unmatched input, including null and "", returns Undefined instead of
        /// throwing. It also accepts "stockKit", "priceKit", "productKit" and "skuKit", which
        /// GetName never produces, and maps each to its base value.
        /// </summary>
        public static CanonicalModel GetNameByCanonical(string model)
        {
            CanonicalModel result = CanonicalModel.Undefined;

            // A C# switch on a null string matches no case label here, so null takes the same path
            // as an unknown name.
            switch (model)
            {
                // Leaves the initial Undefined, the same result an unknown string gets.
                case "undefined":
                    {
                        break;
                    }
                case "barcode":
                    {
                        result = CanonicalModel.barcode;
                        break;
                    }
                case "customerCreditsCustomer":
                    {
                        result = CanonicalModel.customerCreditsCustomer;
                        break;
                    }
                case "customerCredits":
                    {
                        result = CanonicalModel.customerCredits;
                        break;
                    }
                case "customerInRequest":
                    {
                        result = CanonicalModel.customerInRequest;
                        break;
                    }
                case "customer":
                    {
                        result = CanonicalModel.customer;
                        break;
                    }
                case "feedback":
                    {
                        result = CanonicalModel.feedback;
                        break;
                    }
                case "fulfillmentExceptionCancelation":
                    {
                        result = CanonicalModel.fulfillmentExceptionCancelation;
                        break;
                    }
                case "fulfillmentExceptionRefund":
                    {
                        result = CanonicalModel.fulfillmentExceptionRefund;
                        break;
                    }
                case "fulfillmentExceptionReturn":
                    {
                        result = CanonicalModel.fulfillmentExceptionReturn;
                        break;
                    }
                case "fulfillmentItem":
                    {
                        result = CanonicalModel.fulfillmentItem;
                        break;
                    }
                case "fulfillmentLocation":
                    {
                        result = CanonicalModel.fulfillmentLocation;
                        break;
                    }
                // Only the hyphenated form matches; "fulfillmentStatus" returns Undefined.
                case "fulfillment-status":
                    {
                        result = CanonicalModel.fulfillmentStatus;
                        break;
                    }
                case "fulfillmentTreatmentItem":
                    {
                        result = CanonicalModel.fulfillmentTreatmentItem;
                        break;
                    }
                case "fulfillmentTreatment":
                    {
                        result = CanonicalModel.fulfillmentTreatment;
                        break;
                    }
                // Kit names map to the base value, so the kit distinction is lost: "stockKit"
                // gives stock, and GetName(stock) gives "stock".
                case "stock":
                case "stockKit":
                    {
                        result = CanonicalModel.stock;
                        break;
                    }
                case "orderContactAddress":
                    {
                        result = CanonicalModel.orderContactAddress;
                        break;
                    }
                case "orderCustomerContact":
                    {
                        result = CanonicalModel.orderCustomerContact;
                        break;
                    }
                case "orderCustomer":
                    {
                        result = CanonicalModel.orderCustomer;
                        break;
                    }
                case "orderInRequest":
                    {
                        result = CanonicalModel.orderInRequest;
                        break;
                    }
                case "orderItems":
                    {
                        result = CanonicalModel.orderItems;
                        break;
                    }
                case "order":
                    {
                        result = CanonicalModel.order;
                        break;
                    }
                // Maps to orderPayments. No string maps to orderPaymentStatus, so that value
                // cannot be recovered from a name.
                case "order-payment-status":
                    {
                        result = CanonicalModel.orderPayments;
                        break;
                    }
                case "paymentRequest":
                    {
                        result = CanonicalModel.paymentRequest;
                        break;
                    }
                // As with stock, "priceKit" gives price, and below "productKit" gives product and
                // "skuKit" gives sku.
                case "price":
                case "priceKit":
                    {
                        result = CanonicalModel.price;
                        break;
                    }
                case "product":
                case "productKit":
                    {
                        result = CanonicalModel.product;
                        break;
                    }
                case "sku":
                case "skuKit":
                    {
                        result = CanonicalModel.sku;
                        break;
                    }
                case "salesman":
                    {
                        result = CanonicalModel.salesman;
                        break;
                    }
                // Hyphenated names such as this one must match exactly; camel-case spellings of
                // these members return Undefined.
                case "order-cancellation":
                    {
                        result = CanonicalModel.orderCancellation;
                        break;
                    }
                case "location":
                    {
                        result = CanonicalModel.location;
                        break;
                    }
                // The case order differs from GetName, which has no effect on a switch over
                // constant strings.
                case "order-treatment":
                    {
                        result = CanonicalModel.orderTreatment;
                        break;
                    }
                case "carrier-order-notify":
                    {
                        result = CanonicalModel.carrierOrderNotify;
                        break;
                    }
                case "order-exception":
                    {
                        result = CanonicalModel.orderException;
                        break;
                    }
            }

            return result;
        }
        /// <summary>
        /// Returns a zero-length array whose runtime element type is the message class for the
        /// model and integration type. For example, order with IntegrationType "E-Pecas" gives an
        /// OrderEPecasMessage[] typed as ICanonicalModel[]. Array.Empty&lt;T&gt; hands back one
        /// shared cached array per T, so the result carries no elements and its element type is the
        /// only information it holds.
        /// </summary>
        public static ICanonicalModel[] Get(CanonicalModel model, Configuration.Engine engine)
        {
            // Every case either assigns this or throws, which C#'s definite-assignment check needs
            // before the final return.
            ICanonicalModel[] modelResult;

            switch (model)
            {
                case CanonicalModel.order:
                    {
                        // ToLower makes the match case-insensitive, so "Aleph" matches "aleph". A
                        // null IntegrationType throws NullReferenceException here, but only in
                        // cases that read it; customer and the single-class cases from
                        // orderPayments on never touch engine.
                        switch (engine.IntegrationType.ToLower())
                        {

                            // The two Linx names and the default branch pick the same class, so
                            // any unrecognised integration type behaves like "linxecommerce".
                            case "linxecommerce":
                            case "linxecommerceomni":
                                modelResult = Array.Empty<OrderMessage>();
                                break;
                            // The hyphen is required; "epecas" falls to the default and gets
                            // OrderMessage.
                            case "e-pecas":
                                modelResult = Array.Empty<OrderEPecasMessage>();
                                break;
                            case "aleph":
                                modelResult = Array.Empty<OrderAlephMessage>();
                                break;
                            default:
                                modelResult = Array.Empty<OrderMessage>();
                                break;
                        }
                        break;
                    }
                // Has no per-integration variant and does not read engine, so every integration
                // type gets CustomerMessage, even with a null engine.
                case CanonicalModel.customer:
                    {
                        modelResult = Array.Empty<CustomerMessage>();
                        break;
                    }
                // stockKit shares stock's classes, matching how GetName collapses the two names.
                case CanonicalModel.stock:
                case CanonicalModel.stockKit:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {

                            case "linxecommerce":
                            case "linxecommerceomni":
                                modelResult = Array.Empty<StockMessage>();
                                break;
                            case "e-pecas":
                                modelResult = Array.Empty<StockEPecasMessage>();
                                break;
                            case "aleph":
                                modelResult = Array.Empty<StockAlephMessage>();
                                break;
                            default:
                                modelResult = Array.Empty<StockMessage>();
                                break;
                        }
                        break;
                    }
                // sku and skuKit share classes and follow the same three-way integration split as
                // order and stock.
                case CanonicalModel.sku:
                case CanonicalModel.skuKit:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {

                            case "linxecommerce":
                            case "linxecommerceomni":
                                modelResult = Array.Empty<SkuMessage>();
                                break;
                            case "e-pecas":
                                modelResult = Array.Empty<SkuEPecasMessage>();
                                break;
                            case "aleph":
                                modelResult = Array.Empty<SkuAlephMessage>();
                                break;
                            default:
                                modelResult = Array.Empty<SkuMessage>();
                                break;
                        }
                        break;
                    }
                // product and productKit likewise share one set of classes per integration type.
                case CanonicalModel.product:
                case CanonicalModel.productKit:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                modelResult = Array.Empty<ProductMessage>();
                                break;
                            case "e-pecas":
                                modelResult = Array.Empty<ProductEPecasMessage>();
                                break;
                            case "aleph":
                                modelResult = Array.Empty<ProductAlephMessage>();
                                break;
                            default:
                                modelResult = Array.Empty<ProductMessage>();
                                break;
                        }
                        break;
                    }
                // These feedback classes are named through the Canonical alias declared in the
                // usings; GetType returns instances from the same alias.
                case CanonicalModel.feedback:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                modelResult = Array.Empty<Canonical.FeedbackMessage>();
                                break;
                            case "e-pecas":
                                modelResult = Array.Empty<Canonical.FeedbackEPecasMessage>();
                                break;
                            case "aleph":
                                modelResult = Array.Empty<Canonical.FeedbackAlephMessage>();
                                break;
                            default:
                                modelResult = Array.Empty<Canonical.FeedbackMessage>();
                                break;
                        }
                        break;
                    }
                // price and priceKit share classes, with unknown integration types falling back to
                // PriceMessage.
                case CanonicalModel.price:
                case CanonicalModel.priceKit:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                modelResult = Array.Empty<PriceMessage>();
                                break;
                            case "e-pecas":
                                modelResult = Array.Empty<PriceEPecasMessage>();
                                break;
                            case "aleph":
                                modelResult = Array.Empty<PriceAlephMessage>();
                                break;
                            default:
                                modelResult = Array.Empty<PriceMessage>();
                                break;
                        }
                        break;
                    }
                // Only this fulfillment value has a case. fulfillmentItem, fulfillmentLocation,
                // fulfillmentTreatment and the fulfillmentException values reach the default
                // branch and throw.
                case CanonicalModel.fulfillmentStatus:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                modelResult = Array.Empty<FulfillmentsStatusMessage>();
                                break;
                            case "e-pecas":
                                modelResult = Array.Empty<FulfillmentsStatusEPecasMessage>();
                                break;
                            case "aleph":
                                modelResult = Array.Empty<FulfillmentsStatusAlephMessage>();
                                break;
                            default:
                                modelResult = Array.Empty<FulfillmentsStatusMessage>();
                                break;
                        }
                        break;
                    }
                // Both payment values share OrderPaymentStatusMessage for every integration type.
                case CanonicalModel.orderPayments:
                case CanonicalModel.orderPaymentStatus:
                    {
                        modelResult = Array.Empty<OrderPaymentStatusMessage>();
                        break;
                    }
                // This case and the ones after it ignore engine and return one class each.
                case CanonicalModel.location:
                    {
                        modelResult = Array.Empty<LocationMessage>();
                        break;
                    }
                case CanonicalModel.orderCancellation:
                    {
                        modelResult = Array.Empty<OrderCancellationMessage>();
                        break;
                    }
                case CanonicalModel.carrierOrderNotify:
                    {
                        modelResult = Array.Empty<CarrierOrderNotifyMessage>();
                        break;
                    }
                case CanonicalModel.orderTreatment:
                    {
                        modelResult = Array.Empty<OrderTreatmentMessage>();
                        break;
                    }
                case CanonicalModel.orderException:
                    {
                        modelResult = Array.Empty<OrderExceptionMessage>();
                        break;
                    }
                // Reached by models that have a name in GetName but no case here, such as barcode,
                // salesman, paymentRequest, orderItems, customerCredits and Undefined.
                default:
                    throw new ApplicationException("Modelo canonico não implementado.");
            };
            return modelResult;
        }
        /// <summary>
        /// Uses the same branching as Get but creates a new instance of the chosen class on every
        /// call. For any model and IntegrationType, the instance's type equals the element type Get
        /// returns, so a case added or changed in one method needs the same change in the other.
        /// </summary>
        public static ICanonicalModel GetType(CanonicalModel model, Configuration.Engine engine)
        {
            switch (model)
            {
                case CanonicalModel.order:
                    {
                        // Uses the same lower-cased match as Get, so IntegrationType must be
                        // non-null for this and the other split cases or ToLower throws.
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                {
                                    return new OrderMessage();
                                }
                            case "e-pecas":
                                {
                                    // The hyphenated "e-pecas" is the only spelling that selects
                                    // the EPecas class.
                                    return new OrderEPecasMessage();
                                }
                            case "aleph":
                                {
                                    return new OrderAlephMessage();
                                }
                            // Unknown integration types fall back to the Linx class, as in Get.
                            default:
                                {
                                    return new OrderMessage();
                                }
                        }
                    }
                // Ignores engine and always yields CustomerMessage.
                case CanonicalModel.customer:
                    {
                        return new CustomerMessage();
                    }
                // stockKit gets the same classes as stock, matching Get.
                case CanonicalModel.stock:
                case CanonicalModel.stockKit:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                {
                                    return new StockMessage();
                                }
                            case "e-pecas":
                                {
                                    return new StockEPecasMessage();
                                }
                            case "aleph":
                                {
                                    return new StockAlephMessage();
                                }
                            default:
                                {
                                    return new StockMessage();
                                }
                        }
                    }
                // skuKit gets the same classes as sku, matching Get.
                case CanonicalModel.sku:
                case CanonicalModel.skuKit:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                {
                                    return new SkuMessage();
                                }
                            case "e-pecas":
                                {
                                    return new SkuEPecasMessage();
                                }
                            case "aleph":
                                {
                                    return new SkuAlephMessage();
                                }
                            default:
                                {
                                    return new SkuMessage();
                                }
                        }
                    }
                // productKit gets the same classes as product, matching Get.
                case CanonicalModel.product:
                case CanonicalModel.productKit:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                {
                                    return new ProductMessage();
                                }
                            case "e-pecas":
                                {
                                    return new ProductEPecasMessage();
                                }
                            case "aleph":
                                {
                                    return new ProductAlephMessage();
                                }
                            default:
                                {
                                    return new ProductMessage();
                                }
                        }
                    }
                // Returns the feedback classes under the Canonical alias, the same ones Get picks.
                case CanonicalModel.feedback:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                {
                                    return new Canonical.FeedbackMessage();
                                }
                            case "e-pecas":
                                {
                                    return new Canonical.FeedbackEPecasMessage();
                                }
                            case "aleph":
                                {
                                    return new Canonical.FeedbackAlephMessage();
                                }
                            default:
                                {
                                    return new Canonical.FeedbackMessage();
                                }
                        }
                    }
                // priceKit gets the same classes as price, matching Get.
                case CanonicalModel.price:
                case CanonicalModel.priceKit:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                {
                                    return new PriceMessage();
                                }
                            case "e-pecas":
                                {
                                    return new PriceEPecasMessage();
                                }
                            case "aleph":
                                {
                                    return new PriceAlephMessage();
                                }
                            default:
                                {
                                    return new PriceMessage();
                                }
                        }

                    }
                // Integration-specific, unlike the remaining single-class cases below.
                case CanonicalModel.fulfillmentStatus:
                    {
                        switch (engine.IntegrationType.ToLower())
                        {
                            case "linxecommerce":
                            case "linxecommerceomni":
                                {
                                    return new FulfillmentsStatusMessage();
                                }
                            case "e-pecas":
                                {
                                    return new FulfillmentsStatusEPecasMessage();
                                }
                            case "aleph":
                                {
                                    return new FulfillmentsStatusAlephMessage();
                                }
                            default:
                                {
                                    return new FulfillmentsStatusMessage();
                                }
                        }

                    }
                // Both payment values produce OrderPaymentStatusMessage regardless of engine.
                case CanonicalModel.orderPayments:
                case CanonicalModel.orderPaymentStatus:
                    {
                        return new OrderPaymentStatusMessage();
                    }
                // From here on engine is not read, so these cases work even when engine is null.
                case CanonicalModel.location:
                    {
                        return new LocationMessage();
                    }
                case CanonicalModel.orderCancellation:
                    {
                        return new OrderCancellationMessage();
                    }
                case CanonicalModel.carrierOrderNotify:
                    {
                        return new CarrierOrderNotifyMessage();
                    }
                case CanonicalModel.orderTreatment:
                    {
                        return new OrderTreatmentMessage();
                    }
                case CanonicalModel.orderException:
                    {
                        return new OrderExceptionMessage();
                    }
                // Throws the same exception as Get for any model without a case, so callers see
                // the same failure from both methods.
                default:
                    throw new ApplicationException("Modelo canonico não implementado.");
            };
        }
    }
}
