using System;

namespace ConectorWebApi.Entity.Enum
{
    //Operação
    public enum MessageOperation
    {
        //Estoque, preço, sku, pedidos, pagamentos, cancelamento
        MessageUp = 0,

        //Cliente
        MessageDown = 1,

        /// <summary>
        /// The Delivering variants carry no comment; their values come after the base up and down
        /// operations.
        /// </summary>
        MessageDownDelivering = 2,

        MessageUpDelivering = 3,
    }
}
