using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities;
using System;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Parceiros.Aleph;
using MelbeVio.ServiceBus.Plugin.Apollo.Entities.Parceiros.E_Pecas;

namespace MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo.Factories
{
    /// <summary>
    /// Picks the entity class for a record type, and for most types also by the engine's
    /// integration type.
    /// </summary>
    public class EntityFactory
    {
        /// <summary>
        /// Integration type is compared in lower case, so "Aleph" and "ALEPH" both match. A null
        /// IntegrationType throws here. Any unknown value falls back to the default classes. Models
        /// without a case return null.
        /// </summary>
        public static IEntity GetModel(CanonicalModel model, Engine engine)
        {
            switch (model)
            {
                case CanonicalModel.Customer:
                    return new Customer();
                case CanonicalModel.SKU:
                case CanonicalModel.ProductSKU:
                    switch (engine.IntegrationType.ToLower())
                    {
                        case "linxecommerce":
                        case "linxecommerceomni":
                            return new Sku();
                        case "e-pecas":
                            return new SkuEPecas();
                        case "aleph":
                            return new SkuAleph();
                        default:
                            return new Sku();
                    }
                case CanonicalModel.Price:
                case CanonicalModel.PriceMP:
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
                // Product and ItemColorSize map to stock entities, while Item and ProductColorSize
                // map to product entities. This is the reverse pairing from ApiMethodFactory, so
                // keep the two factories aligned when editing either one.
                case CanonicalModel.Product:
                case CanonicalModel.ItemColorSize:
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
                case CanonicalModel.Item:
                case CanonicalModel.ProductColorSize:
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
                case CanonicalModel.Order:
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
                    
                case CanonicalModel.Location:
                    return new Location();
                case CanonicalModel.FulfillmentsStatus:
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
                case CanonicalModel.OrderPaymentStatus:
                    return new OrderPaymentStatus();
                case CanonicalModel.OrderCancellation:
                    return new OrderCancellation();
                case CanonicalModel.Feedback:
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
                case CanonicalModel.OrderException:
                    return new OrderException();
                case CanonicalModel.OrderTreatment:
                    return new OrderTreatment();
                case CanonicalModel.CarrierOrderNotify:
                    return new CarrierOrderNotify();
            }

            return null;
        }

        /// <summary>
        /// Builds the entity twice, once to check for null and once to take its type. Throws when
        /// the model has no entity instead of returning null.
        /// </summary>
        public static Type Get(CanonicalModel model, Engine engine)
        {
            if (GetModel(model, engine) == null)
                throw new Exception($"EntityFactory:modelo '{model.ToString()}' não implementado.");
            return GetModel(model, engine).GetType();
        }
    }
}
