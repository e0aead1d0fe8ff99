/*
 * Holds two integer counts, registros and paginas, both zero by default.
 */
namespace MelbeVio.ServiceBus.SDK.Data.Model.Others
{
    public class CanonicalTotalRegistroResponse
    {
        public int registros { get; set; }
        public int paginas { get; set; }
    }
}
