/*
 * Plain holder tying a CanonicalModel value to a version string and a list of SourceApplicationIds
 * entries.
 */
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.Data.Model.Enumerator
{
    public class Canonical_Model
    {
        public CanonicalModel CanonicalModel { get; set; }
        public string CanonicalModelVersion { get; set; }
        public List<SourceApplicationIds> SourceApplicationIds { get; set; }
    }
}
