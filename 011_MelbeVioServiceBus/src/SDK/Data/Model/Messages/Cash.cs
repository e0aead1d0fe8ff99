/*
 * Optional cash payment details, each dropped from the JSON when null; the capture date passes its
 * format string to DateFormatConverter.
 */
using Newtonsoft.Json;
using System;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class Cash
    {
        [JsonProperty("acquirer", NullValueHandling = NullValueHandling.Ignore)]
        public string Acquirer { get; set; }

        [JsonProperty("capturedDate", NullValueHandling = NullValueHandling.Ignore)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? CapturedDate { get; set; }
    }
}
