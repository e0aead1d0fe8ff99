/*
 * Lists the card brands a credit card payment can name, in alphabetical order, numbered by
 * position from zero.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypesOfCreditCards
    {
        AMEX,
        AURA,
        BANESCARD,
        CABAL,
        CREDZ,
        DINERS,
        DISCOVER,
        ELO,
        HIPER,
        HIPERCARD,
        JCB,
        MAIS, 
        MASTER,
        OIPAGGO,
        SOROCRED,
        VISA
    }
}
