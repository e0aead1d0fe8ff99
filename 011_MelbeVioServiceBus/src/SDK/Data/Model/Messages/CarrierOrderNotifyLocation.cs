/*
 * Describes the location in a carrier order notification: address, document numbers, contact,
 * enablement flags, pickup and shipment settings, and working hours. Address, createdAt,
 * documentNumber, enabled, locationCode, locationId, name and type are required; the rest are
 * optional. LocationDocumentNumber holds the cnpj and ie strings.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class CarrierOrderNotifyLocation
    {
        #region PROPERTIES

        [Required]
        [JsonProperty("address", Required = Required.Always)]
        public LocationAddress Address { get; set; }

        [JsonProperty("companyName", NullValueHandling = NullValueHandling.Ignore)]
        public string ConpanyName { get; set; }

        /// <summary>
        /// createdAt and updatedAt stay plain strings, so no date format is applied or checked.
        /// </summary>
        [Required]
        [JsonProperty("createdAt", Required = Required.Always)]
        public string CreatedAt { get; set; }

        [Required]
        [JsonProperty("documentNumber", Required = Required.Always)]
        public LocationDocumentNumber DocumentNumber { get; set; }

        [JsonProperty("email", NullValueHandling = NullValueHandling.Ignore)]
        public string Email { get; set; }

        /// <summary>
        /// Required.Always on a bool means the key must be present; a value type can't be null, so
        /// only absence fails.
        /// </summary>
        [Required]
        [JsonProperty("enabled", Required = Required.Always)]
        public bool Enabled { get; set; }

        /// <summary>
        /// HandlingDays, PickupDeadline, PickupEnabled and ShipmentEnabled are value types, so
        /// NullValueHandling.Ignore never omits them; they are written even when zero or false.
        /// </summary>
        [JsonProperty("handlingDays", NullValueHandling = NullValueHandling.Ignore)]
        public decimal HandlingDays { get; set; }

        [Required]
        [JsonProperty("locationCode", Required = Required.Always)]
        public string LocationCode { get; set; }

        [Required]
        [JsonProperty("locationId", Required = Required.Always)]
        public string LocationId { get; set; }

        [Required]
        [JsonProperty("name", Required = Required.Always)]
        public string Name { get; set; }

        [JsonProperty("phone", NullValueHandling = NullValueHandling.Ignore)]
        public string Phone { get; set; }

        [JsonProperty("pickupDeadline", NullValueHandling = NullValueHandling.Ignore)]
        public int PickupDeadline { get; set; }

        [JsonProperty("pickupEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool PickupEnabled { get; set; }

        [JsonProperty("shipmentEnabled", NullValueHandling = NullValueHandling.Ignore)]
        public bool ShipmentEnabled { get; set; }

        [Required]
        [JsonProperty("type", Required = Required.Always)]
        public string Type { get; set; }

        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Ignore)]
        public string UpdatedAt { get; set; }

        [JsonProperty("workingDays", NullValueHandling = NullValueHandling.Ignore)]
        public LocationOperatingHours WorkingDays { get; set; }

        #endregion
    }

    /// <summary>
    /// Document numbers of the location: cnpj and ie, both optional and left out when null.
    /// </summary>
    public class LocationDocumentNumber
    {
        [JsonProperty("cnpj", NullValueHandling = NullValueHandling.Ignore)]
        public string Cnpj { get; set; }

        [JsonProperty("ie", NullValueHandling = NullValueHandling.Ignore)]
        public string Ie { get; set; }
    }
}
