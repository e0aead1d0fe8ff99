/*
 * Adds ToCamelCase, which applies the current culture's title casing: "hello world" becomes "Hello
 * World".
 */
using System.Globalization;

namespace ServiceMonitor
{
    public static class Extensions
    {
        public static string ToCamelCase(this string str)
            => CultureInfo.CurrentCulture.TextInfo.ToTitleCase(str);
    }
}
