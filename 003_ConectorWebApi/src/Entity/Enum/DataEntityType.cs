/*
 * Enumerates data entity kinds with explicit integer values from 0 to 20, so each member's number
 * stays fixed whatever the declaration order; ClientesVarejo is 0 and therefore the default.
 */
using System;

namespace ConectorWebApi.Entity.Enum
{
    public enum DataEntityType
    {
        ClientesVarejo = 0,
        CoresBasicas = 1,
        EstoqueProdutos = 2,
        MelbeVioConnector = 3,
        MateriaisComposicao = 4,
        Produto = 5,
        ProdutoCores = 6,
        ProdutosBarra = 7,
        ProdutosCategoria = 8,
        ProdutosFoto = 9,
        ProdutosGriffes = 10,
        ProdutosStatus = 11,
        ProdutosSubcategoria = 12,
        ProdutosPrecos = 13,
        ProdutosTamanhos = 14,
        Sku = 15,
        Unidades = 16,
        WSexoTipo = 17,
        LojaPedido = 18,
        LojaPedidoProduto = 19,
        LojaPedidoPgto = 20,
    }
}
