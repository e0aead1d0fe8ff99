/*
 * Names the source data entities a Tracking entry can point at. Values follow declaration order
 * from zero, so inserting a member shifts the numbers of every later one.
 */
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;

namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum DataEntityType
    {
        ClientesVarejo,
        CoresBasicas,
        EstoqueProdutos,
        MelbeVioConnector,
        MateriaisComposicao,
        Produto,
        ProdutoCores,
        ProdutosBarra,
        ProdutosCategoria,
        ProdutosFoto,
        ProdutosGriffes,
        ProdutosStatus,
        ProdutosSubcategoria,
        ProdutosPrecos,
        ProdutosTamanhos,
        Sku,
        Unidades,
        WSexoTipo,
        LojaPedido,
        LojaPedidoProduto,
        LojaPedidoPgto
    }
}
