using System;

namespace ConectorWebApi.Entity.Enum
{
    /// <summary>
    /// The number fixes the meaning, so existing values must not change.
    /// </summary>
    public enum MessageDirection
    {
        //Estoque,preço, sku
        ChangeTracking = 0,

        //Cliente
        Inbound = 1,

        //Pedidos, pagamentos, cancelamento
        Outbound = 2,

        //Requisição do cliente
        Request = 3,
    }
}
