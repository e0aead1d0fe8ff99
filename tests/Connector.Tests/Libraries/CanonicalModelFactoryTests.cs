/*
 * Checks CanonicalModelFactory in two ways. The first test checks the mapping between models and
 * their wire names. The second checks that Get and GetType choose the same class for every model
 * and integration type. A model with an empty name is skipped, and one that Get rejects must be
 * rejected by GetType too.
 */
using System;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Data.Model.Factories;
using MelbeVio.ServiceBus.Data.Model.Messages;
using Xunit;

namespace Connector.Tests.Libraries
{
    public class CanonicalModelFactoryTests
    {
        [Fact]
        public void EveryWireNameLeadsBackToItsModel()
        {
            foreach (CanonicalModel model in Enum.GetValues(typeof(CanonicalModel)))
            {
                var name = CanonicalModelFactory.GetName(model);
                // Models without a wire name have nothing to look up.
                if (name == "")
                    continue;
                // Kit models share their base model's name, so the name must lead to a model with the same name.
                Assert.Equal(name, CanonicalModelFactory.GetName(CanonicalModelFactory.GetNameByCanonical(name)));
            }
            Assert.Equal("fulfillment-status", CanonicalModelFactory.GetName(CanonicalModel.fulfillmentStatus));
            // stockKit's name leads back to stock, not to stockKit.
            Assert.Equal(CanonicalModel.stock, CanonicalModelFactory.GetNameByCanonical(CanonicalModelFactory.GetName(CanonicalModel.stockKit)));
            // A capitalised name does not match and yields Undefined.
            Assert.Equal(CanonicalModel.Undefined, CanonicalModelFactory.GetNameByCanonical("Stock"));
        }

        [Theory]
        [InlineData("linxecommerceomni", typeof(OrderMessage))]
        [InlineData("E-PECAS", typeof(OrderEPecasMessage))]
        [InlineData("Aleph", typeof(OrderAlephMessage))]
        [InlineData("unknown", typeof(OrderMessage))]
        public void GetAndGetTypePickTheSameClass(string integrationType, Type orderClass)
        {
            var engine = new Engine { IntegrationType = integrationType };
            // GetType returns an instance, so IsType checks its runtime class.
            Assert.IsType(orderClass, CanonicalModelFactory.GetType(CanonicalModel.order, engine));
            foreach (CanonicalModel model in Enum.GetValues(typeof(CanonicalModel)))
            {
                ICanonicalModel[] models;
                try
                {
                    models = CanonicalModelFactory.Get(model, engine);
                }
                catch (ApplicationException)
                {
                    Assert.Throws<ApplicationException>(() => CanonicalModelFactory.GetType(model, engine));
                    continue;
                }
                // Get returns a typed array whose element type must equal the class of the
                // instance GetType builds.
                Assert.Equal(models.GetType().GetElementType(), CanonicalModelFactory.GetType(model, engine).GetType());
            }
        }
    }
}
