/*
 * Card issuer whose standard is kept as a TypesOfCreditCards value and exposed as its member name.
 * A value with no named member yields null and is omitted when written. Setting null or an unknown
 * name throws from Enum.Parse.
 */
using System;
using System.ComponentModel.DataAnnotations;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using Newtonsoft.Json;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class Issuer
    {
        TypesOfCreditCards typesOfCards;

        [JsonProperty("standard", NullValueHandling = NullValueHandling.Ignore)]
        public string Standard
        {
            get => Enum.GetName(typeof(TypesOfCreditCards), typesOfCards);
            set=> this.typesOfCards = (TypesOfCreditCards)Enum.Parse(typeof(TypesOfCreditCards), value);
        }

        [JsonProperty("custom", NullValueHandling = NullValueHandling.Ignore)]
        public string custom { get; set; }
    }
}
