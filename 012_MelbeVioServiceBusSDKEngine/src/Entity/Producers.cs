/*
 * Wraps a sequence of Producer entries in one producers property.
 */
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.SDK.Engine.Entity
{
    public class Producers
    {
        public IEnumerable<Producer> producers { get; set; }
    }
}
