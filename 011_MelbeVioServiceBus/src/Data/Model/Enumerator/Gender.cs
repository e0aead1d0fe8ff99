/*
 * Lists gender values, with NOT_INFORMED for when none is given.
 */
namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public enum Gender
    {
        MALE,
        FEMALE,
        NOT_INFORMED
    }
}
