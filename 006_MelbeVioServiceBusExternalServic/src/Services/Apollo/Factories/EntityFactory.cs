/*
 * Chooses the concrete IEntity class for a canonical model. Customer, location, payment status,
 * cancellation, exception, treatment and carrier-notify models map to one class each. The other
 * models also switch on the engine's integration type, lowercased, to pick a partner-specific
 * class. Get turns that choice into a Type by building an instance and reading its runtime type,
 * and throws where GetModel has no class.
 */
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using System;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Parceiros.Aleph;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Parceiros.E_Pecas;

namespace MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo.Factories
{
    public class EntityFactory
    {
        /// <summary>
        /// Returns a new instance on each call, and null only when the model matches no case.
        /// </summary>
        public static IEntity GetModel(CanonicalModel model, Engine engine)
        {
            switch (model)
            {
                case CanonicalModel.customer:
                    return new Customer();
                case CanonicalModel.sku:
                case CanonicalModel.skuKit:
                    // The integration type is compared after ToLower, so "Aleph" and "ALEPH" both
                    // reach the aleph case; a null IntegrationType throws NullReferenceException
                    // here and in the other engine switches.
                    switch (engine.IntegrationType.ToLower())
                    {
                        // Both linxecommerce names and any unrecognized type fall back to the base
                        // class; for example "linxecommerceomni" and "other" both give Sku.
                        case "linxecommerce":
                        case "linxecommerceomni":
                            return new Sku();
                        // The hyphen is required; "epecas" falls to the default and gets Sku.
                        case "e-pecas":
                            return new SkuEPecas();
                        case "aleph":
                            return new SkuAleph();
                        default:
                            return new Sku();
                    }
                case CanonicalModel.price:
                case CanonicalModel.priceKit:
                    // Same three-way choice as for sku: base Price, PriceEPecas or PriceAleph.
                    switch (engine.IntegrationType.ToLower())
                    {
                        case "linxecommerce":
                        case "linxecommerceomni":
                            return new MelbeVio.ServiceBus.Plugin.Apollo.Entities.Price();
                        case "e-pecas":
                            return new PriceEPecas();
                        case "aleph":
                            return new PriceAleph();
                        default:
                            return new MelbeVio.ServiceBus.Plugin.Apollo.Entities.Price();
                    }
                // A model and its kit form share one entity, as they share one method in
                // ApiMethodFactory.
                case CanonicalModel.stock:
                case CanonicalModel.stockKit:
                    switch (engine.IntegrationType.ToLower())
                    {
                        case "linxecommerce":
                        case "linxecommerceomni":
                            return new Stock();
                        case "e-pecas":
                            return new StockEPecas();
                        case "aleph":
                            return new StockAleph();
                        default:
                            return new Stock();
                    }
                case CanonicalModel.product:
                case CanonicalModel.productKit:
                    switch (engine.IntegrationType.ToLower())
                    {
                        case "linxecommerce":
                        case "linxecommerceomni":
                            return new Product();
                        case "e-pecas":
                            return new ProductEPecas();
                        case "aleph":
                            return new ProductAleph();
                        default:
                            return new Product();
                    }
                case CanonicalModel.order:
                    // The order model has no paired case here, unlike sku or price.
                    switch (engine.IntegrationType.ToLower())
                    {
                        case "linxecommerce":
                        case "linxecommerceomni":
                            return new Order();
                        case "e-pecas":
                            return new OrderEPecas();
                        case "aleph":
                            return new OrderAleph();
                        default:
                            return new Order();
                    }
                    
                // Location ignores the integration type, as do the single-class models further
                // down.
                case CanonicalModel.location:
                    return new Location();
                case CanonicalModel.fulfillmentStatus:
                    switch (engine.IntegrationType.ToLower())
                    {
                        case "linxecommerce":
                        case "linxecommerceomni":
                            return new FulfillmentsStatus();
                        case "e-pecas":
                            return new FulfillmentsStatusEPecas();
                        case "aleph":
                            return new FulfillmentsStatusAleph();
                        default:
                            return new FulfillmentsStatus();
                    }
                case CanonicalModel.orderPaymentStatus:
                    return new OrderPaymentStatus();
                case CanonicalModel.orderCancellation:
                    return new OrderCancellation();
                case CanonicalModel.feedback:
                    switch (engine.IntegrationType.ToLower())
                    {
                        case "linxecommerce":
                        case "linxecommerceomni":
                            return new Feedback();
                        case "e-pecas":
                            return new FeedbackEPecas();
                        case "aleph":
                            return new FeedbackAleph();
                        default:
                            return new Feedback();
                    }
                case CanonicalModel.orderException:
                    return new OrderException();
                case CanonicalModel.orderTreatment:
                    return new OrderTreatment();
                case CanonicalModel.carrierOrderNotify:
                    return new CarrierOrderNotify();
            }

            // Reached for any model without a case; Get turns this null into an exception, while
            // direct callers of GetModel see null.
            return null;
        }

        /// <summary>
        /// Example: Get(CanonicalModel.sku, engine) with IntegrationType "E-Pecas" lowercases to
        /// "e-pecas" and returns typeof(SkuEPecas).
        /// </summary>
        public static Type Get(CanonicalModel model, Engine engine)
        {
            // GetModel runs twice, once for the null check and once for the type, so two instances
            // are built and any constructor side effects happen twice.
            if (GetModel(model, engine) == null)
                throw new Exception($"EntityFactory:modelo '{model.ToString()}' não implementado.");
            return GetModel(model, engine).GetType();
        }
    }
}
