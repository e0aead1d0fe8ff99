using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVio.ServiceBus.Plugin.Conector.Middleware.extensions
{
    public static class PagingExtensions
    {
        /// <summary>
        ///     Gets a specific page from a query.
        /// </summary>
        public static IQueryable<TSource> Page<TSource>(this IQueryable<TSource> source, int page, int pageSize)
        {
            // Pages start at zero: page 2 with pageSize 10 skips 20 items and takes 10.
            return source.Skip(page * pageSize).Take(pageSize);
        }

        /// <summary>
        ///     Gets a specific page from a enumerable.
        /// </summary>
        public static IEnumerable<TSource> Page<TSource>(this IEnumerable<TSource> source, int page, int pageSize)
        {
            return source.Skip(page * pageSize).Take(pageSize);
        }

        public static int PageCount<TSource>(this IEnumerable<TSource> source, int pageSize)
        {
            // A page size of zero is treated as one, which avoids dividing by zero.
            if (pageSize == 0) pageSize = 1;

            // Fewer items than one page gives 1 page, even for an empty source. Otherwise the
            // count is rounded up: 25 items with size 10 gives 2.5, which rounds up to 3,
            // so a partial last page is counted.
            var pageCount = source.Count() / pageSize > 0 ? Convert.ToDecimal(source.Count()) / Convert.ToDecimal(pageSize) : 1;
            return Convert.ToInt32(Math.Ceiling(pageCount));
        }
    }
}
