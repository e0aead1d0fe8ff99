using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.SDK.Engine.Helpers
{
    /// <summary>
    /// LINQ-style helper used to feed Parallel.ForEach.
    /// </summary>
    public static class ConcurrenBagUtil
    {
        //
        // Summary:
        //     Convert IEnumerable to System.Collections.Concurrent.ConcurrentBag{`0}.
        //
        // Parameters:
        //   source:
        //     Source collection.
        //
        // Returns:
        //     The new instance of System.Collections.Concurrent.ConcurrentBag{`0}.
        public static ConcurrentBag<T> ToConcurrentBag<T>(this IEnumerable<T> source)
        {
            
            // Items are copied; the bag gives no ordering guarantee.
            return new ConcurrentBag<T>(source);
        }
    }
}
