/*
 * Reads and writes JSON dates using a caller-supplied format string.
 */
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus
{
    public class DateFormatConverter : Newtonsoft.Json.Converters.IsoDateTimeConverter
    {
        public DateFormatConverter(string format)
        {
            // Newtonsoft uses this format for both writing and parsing dates.
            base.DateTimeFormat = format;
        }
    }
}
