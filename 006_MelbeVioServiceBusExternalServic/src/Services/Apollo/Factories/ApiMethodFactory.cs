/*
 * Looks up the pair of remote method names used for each canonical model. Each tuple holds two
 * names, and an empty string marks a side that has no method. Models that share a case get the
 * same tuple instance values, so changing one name changes it for all of them.
 */
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using System;

namespace MelbeVio.ServiceBus.ExternalServices.Api.Services.Apollo.Factories
{
    internal sealed class ApiMethodFactory
    {
        /// <summary>
        /// Example: orderPaymentStatus gives ("getPagamentoPedido", "postPagamentoPedido"), while
        /// order gives ("", "postDadosPedido"), so only Item2 is set for it.
        /// </summary>
        internal static Tuple<string, string> Get(CanonicalModel model)
        {
            switch (model)
            {
                case CanonicalModel.customer:
                    return new Tuple<string, string>("getListClientes", "postDadosCliente");
                case CanonicalModel.fulfillmentStatus:
                    return new Tuple<string, string>("BuscarFulfillmentStatus", "EnviarFulfillmentStatus");
                // A model and its kit form read through the same method; the kit form adds "kits".
                case CanonicalModel.stock:
                case CanonicalModel.stockKit:
                    return new Tuple<string, string>("getListStock", "");
                case CanonicalModel.order:
                    return new Tuple<string, string>("", "postDadosPedido");
                case CanonicalModel.orderPaymentStatus:
                    return new Tuple<string, string>("getPagamentoPedido", "postPagamentoPedido");
                case CanonicalModel.price:
                case CanonicalModel.priceKit:
                    return new Tuple<string, string>("getPrecoProduto", "");
                case CanonicalModel.product:
                case CanonicalModel.productKit:
                    return new Tuple<string, string>("getListProdutos", "");
                case CanonicalModel.sku:
                case CanonicalModel.skuKit:
                    return new Tuple<string, string>("getListSku", "");
                case CanonicalModel.location:
                    return new Tuple<string, string>("BuscarLocation", "");
                case CanonicalModel.feedback:
                    return new Tuple<string, string>("", "postFeedback");
                case CanonicalModel.orderCancellation:
                    return new Tuple<string, string>("getStatusPedido", "postCancelarPedido");
                case CanonicalModel.carrierOrderNotify:
                    return new Tuple<string, string>("BuscarCarrierOrderNotify", "");
                case CanonicalModel.orderTreatment:
                    return new Tuple<string, string>("BuscarOrderTreatment", "OrderTreatment");
                case CanonicalModel.orderException:
                    return new Tuple<string, string>("BuscarOrderException", "");
                // Any CanonicalModel value not listed gets null rather than a tuple, so callers
                // must check for null before reading Item1 or Item2.
                default:
                    return null;
            }
        }
    }
}
