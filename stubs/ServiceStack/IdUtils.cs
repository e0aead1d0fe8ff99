// Stand-in for ServiceStack's IdUtils (the full ServiceStack package is not served): only GetId, which the repositories call.
using System.Reflection;

namespace ServiceStack
{
    public static class IdUtils
    {
        /// <summary>
        /// The value of the entity's Id property, or null when it has none.
        /// </summary>
        public static object GetId<T>(this T entity)
        {
            var property = entity?.GetType().GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            return property?.GetValue(entity);
        }
    }
}
