using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using System.Threading;

namespace MelbeVio.ServiceBus.Plugin.Generics
{
    /// <summary>
    /// The scheduler whose messages are being read. Each job sets Current before it calls
    /// ConnectorMessageDown.Get; the value flows with the job's own calls, so jobs of other models
    /// running at the same time keep theirs.
    /// </summary>
    public static class Scheduler
    {
        private static readonly AsyncLocal<Schedulers> current = new AsyncLocal<Schedulers>();

        public static Schedulers Current
        {
            get { return current.Value; }
            set { current.Value = value; }
        }

        public static CanonicalModel CanonicalModel => Current.CanonicalModel;
        public static int RequestRecords => Current.RequestRecords;
        public static int LimitRegisterSend => Current.LimitRegisterSend;
        public static string KeyJson => Current.KeyJson;
        public static Tracking Tracking => Current.Tracking;
    }
}
