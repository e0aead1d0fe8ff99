/*
 * Maps a card issuer standard between its JSON string and a TypesOfCreditCards value, with an
 * optional free-text custom field.
 */
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using Newtonsoft.Json;
using System;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class IssuerAleph
    {
        private TypesOfCreditCards typesOfCards;

        [JsonProperty("standard", NullValueHandling = NullValueHandling.Ignore)]
        public String Standard { 
            get
            {
                return Enum.GetName(typeof(TypesOfCreditCards), typesOfCards);
            }
            set
            {
                // Enum.Parse is case-sensitive and throws on a null or unknown name, so
                // deserializing an unrecognized standard fails.
                typesOfCards = (TypesOfCreditCards)Enum.Parse(typeof(TypesOfCreditCards), value);
            } }

        [JsonProperty("custom", NullValueHandling = NullValueHandling.Ignore)]
        public string custom { get; set; }

    }
}
