/*
 * Shipment data of a carrier order notification: destination address, amounts, carrier, method,
 * delivery timing, tracking code and volumes. Required keys must be present and non-null in the
 * JSON; cost, discount, scheduled delivery date and scheduled hours are optional.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class CarrierOrderNotifyShipment
    {
        /// <summary>
        /// Objeto que representa o endereço do cliente final.
        /// </summary>
        [Required]
        [JsonProperty("address", Required = Required.Always)]
        public CarrierOrderNotifyShipmentAddress Address { get; set; }

        [Required]
        [JsonProperty("amount", Required = Required.Always)]
        public decimal Amount { get; set; }

        [Required]
        [JsonProperty("carrier", Required = Required.Always)]
        public string Carrier { get; set; }

        /// <summary>
        /// Cost and Discount are decimals and never null, so Ignore never drops them and zero is
        /// written.
        /// </summary>
        [JsonProperty("cost", NullValueHandling = NullValueHandling.Ignore)]
        public decimal Cost { get; set; }

        [Required]
        [JsonProperty("daysToDelivery", Required = Required.Always)]
        public long DaysToDelivery { get; set; }

        /// <summary>
        /// The type is nullable, but Required.Always means the key must hold a non-null date when
        /// deserializing; the converter receives the date pattern.
        /// </summary>
        [Required]
        [JsonProperty("deliveryDate", Required = Required.Always)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? DeliveryDate { get; set; }

        [JsonProperty("discount", NullValueHandling = NullValueHandling.Ignore)]
        public decimal Discount { get; set; }

        [Required]
        [JsonProperty("method", Required = Required.Always)]
        public string Method { get; set; }

        [JsonProperty("scheduledDeliveryDate", NullValueHandling = NullValueHandling.Ignore)]
        public string ScheduledDeliveryDate { get; set; }

        [JsonProperty("scheduledDeliveryHours", NullValueHandling = NullValueHandling.Ignore)]
        public CarrierOrderNotifyScheduledDeliveryHours ScheduledDeliveryHours { get; set; }

        [Required]
        [JsonProperty("trackingCode", Required = Required.Always)]
        public string TrackingCode { get; set; }

        /// <summary>
        /// Only the JSON attribute requires volumes; without [Required], DataAnnotations validation
        /// does not check it.
        /// </summary>
        [JsonProperty("volumes", Required = Required.Always)]
        public CarrierOrderNotifyVolumes[] Volumes { get; set; }
    }
}
