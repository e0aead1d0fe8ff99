/*
 * Lists document number kinds, RG or CPF, or NOT_INFORMED when none applies.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum TypesofDocumentNumber
    {
        RG,
        CPF,
        NOT_INFORMED
    }
}
