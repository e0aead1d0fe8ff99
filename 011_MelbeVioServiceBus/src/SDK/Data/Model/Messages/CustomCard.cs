/*
 * Optional custom-card payment details. Installments is a plain int and is written even when
 * unset, as 0 with default settings. InterestTotal is nullable and disappears from the JSON when
 * null.
 */
using Newtonsoft.Json;
using System;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class CustomCard
    {
        [JsonProperty("acquirer", NullValueHandling = NullValueHandling.Ignore)]
        public string Acquirer { get; set; }

        [JsonProperty("installments", NullValueHandling = NullValueHandling.Ignore)]
        public int Installments { get; set; }

        [JsonProperty("interestTotal", NullValueHandling = NullValueHandling.Ignore)]
        public Decimal? InterestTotal { get; set; }
    }
}
