/*
 * Describes change tracking for one table: its keys, watched columns, child tables and entity
 * type. TrackingColumns starts true unless JSON or code sets it false.
 */
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;

namespace MelbeVio.ServiceBus.Data.Model.Configuration
{
    public class Tracking
    {
        public string Table { get; set; }
        public bool Monitored { get; set; }
        public string[] Keys { get; set; }
        public string[] MonitoredColumns { get; set; }
        public TrackingChildTables[] ChildTables { get; set; }
        public DataEntityType DataEntity { get; set; }
        public bool TrackingColumns { get; set; } = true;
    }
}
