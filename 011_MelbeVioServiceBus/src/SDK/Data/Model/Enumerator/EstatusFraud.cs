/*
 * Lists fraud analysis states; InAnalisys is zero, so unset values read as it.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Enumerator
{
    public enum EstatusFraud
    {
        InAnalisys,
        Approved,
        Refused
    }
}
