/*
 * Extension method that copies any sequence into a new ConcurrentBag, which keeps no order, for
 * use across threads.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace MelbeVio.ServiceBus.SQLLite.Domain.Helpers.ConcurrentBag
{
    public static class ConcurrentBagUtil
    {
        public static ConcurrentBag<T> ToConcurrentBag<T>(this IEnumerable<T> source)
            => new ConcurrentBag<T>(source);
    }
}
