using MelbeVio.ServiceBus.Data.Model.Enumerator;
using System;

namespace MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo.Factories
{
    /// <summary>
    /// Maps each record type to the remote method names used to read it and to send it.
    /// </summary>
    internal sealed class ApiMethodFactory
    {
        /// <summary>
        /// Item1 is the read method and Item2 the write method; an empty string means that
        /// direction has no method. Unmapped models return null, so callers must check before
        /// reading Item1 or Item2.
        /// </summary>
        internal static Tuple<string, string> Get(CanonicalModel model)
        {
            switch (model)
            {
                case CanonicalModel.Customer:
                    return new Tuple<string, string>("getListClientes", "postDadosCliente");
                case CanonicalModel.FulfillmentsStatus:
                    return new Tuple<string, string>("BuscarFulfillmentStatus", "EnviarFulfillmentStatus");
                // Product and SKU share the stock listing, so both read through the same method.
                case CanonicalModel.Product:
                case CanonicalModel.SKU:
                    return new Tuple<string, string>("getListStock", "");
                // Orders are only sent, never read, so the read name is empty.
                case CanonicalModel.Order:
                    return new Tuple<string, string>("", "postDadosPedido");
                case CanonicalModel.OrderPaymentStatus:
                    return new Tuple<string, string>("getPagamentoPedido", "postPagamentoPedido");
                case CanonicalModel.Price:
                case CanonicalModel.PriceMP:
                    return new Tuple<string, string>("getPrecoProduto", "");
                case CanonicalModel.Item:
                case CanonicalModel.ProductColorSize:
                    return new Tuple<string, string>("getListProdutos", "");
                case CanonicalModel.ItemColorSize:
                case CanonicalModel.ProductSKU:
                    return new Tuple<string, string>("getListSku", "");
                case CanonicalModel.Location:
                    return new Tuple<string, string>("BuscarLocation", "");
                case CanonicalModel.Feedback:
                    return new Tuple<string, string>("", "postFeedback");
                case CanonicalModel.OrderCancellation:
                    return new Tuple<string, string>("getStatusPedido", "postCancelarPedido");
                case CanonicalModel.CarrierOrderNotify:
                    return new Tuple<string, string>("BuscarCarrierOrderNotify", "");
                case CanonicalModel.OrderTreatment:
                    return new Tuple<string, string>("BuscarOrderTreatment", "OrderTreatment");
                case CanonicalModel.OrderException:
                    return new Tuple<string, string>("BuscarOrderException", "");
                default:
                    return null;
            }
        }
    }
}
