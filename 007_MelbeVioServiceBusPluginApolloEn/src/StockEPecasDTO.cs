/*
 * Data contracts for JSON payloads covering payments, pickups, product SKUs, promotions, sellers
 * and shipments, nested so a shipment holds an address, which holds a telephone, plus volumes
 * measured in UnitEPecas. The classes hold no logic beyond the Width property alias. Newtonsoft
 * enforces Required.DisallowNull while deserializing: the key may be missing, but an explicit null
 * throws JsonSerializationException. The DataAnnotations [Required] attributes take effect only
 * when a validator runs. Properties marked NullValueHandling.Include are written as null rather
 * than left out.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
    /// <summary>
    /// A payment application record. amount and Date are value types, so a missing key leaves 0 or
    /// DateTime's default value.
    /// </summary>
    public class PaidEPecas
    {
        [Required]
        [JsonProperty("amount", Required = Required.DisallowNull)]
        public decimal amount { get; set; }

        [Required]
        [JsonProperty("applicationId", Required = Required.DisallowNull)]
        public string applicationId { get; set; }

        /// <summary>
        /// The date text is handled by DateFormatConverter with the given pattern.
        /// </summary>
        [Required]
        [JsonProperty("date", Required = Required.DisallowNull)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime Date { get; set; }
    }

    /// <summary>
    /// Balance, PaymentId and Status may not be null in the JSON. Currency, Fraud and Details
    /// accept null.
    /// </summary>
    public class PaymentEPecas
    {
        [Required]
        [JsonProperty("balance", Required = Required.DisallowNull)]
        public Balance Balance { get; set; }

        [Required]
        [JsonProperty("paymentId", Required = Required.DisallowNull)]
        public string PaymentId { get; set; }

        [Required]
        [JsonProperty("status", Required = Required.DisallowNull)]
        public string Status { get; set; }

        [JsonProperty("currency", NullValueHandling = NullValueHandling.Include)]
        public string Currency { get; set; }

        [JsonProperty("fraud", NullValueHandling = NullValueHandling.Include)]
        public Fraud Fraud { get; set; }

        [JsonProperty("details", NullValueHandling = NullValueHandling.Include)]
        public PaymentDetailEPecas Details { get; set; }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// All three identity fields reject explicit JSON nulls, so a person with no document must
    /// leave the keys out rather than send null.
    /// </summary>
    public class PersonToPickupEPecas
    {
        [Required]
        [JsonProperty("documentNumber", Required = Required.DisallowNull)]
        public string DocumentNumber { get; set; }

        [Required]
        [JsonProperty("documentType", Required = Required.DisallowNull)]
        public string DocumentType { get; set; }

        [Required]
        [JsonProperty("name", Required = Required.DisallowNull)]
        public string Name { get; set; }
    }

    /// <summary>
    /// DaysToPickup is nullable, so a missing value stays distinct from zero days; Amount defaults
    /// to 0 when the key is absent.
    /// </summary>
    public class PickupEPecas
    {
        [Required]
        [JsonProperty("amount", Required = Required.DisallowNull)]
        public decimal Amount { get; set; }

        [JsonProperty("daysToPickup", NullValueHandling = NullValueHandling.Include)]
        public long? DaysToPickup { get; set; }

        [JsonProperty("personToPickup", NullValueHandling = NullValueHandling.Include)]
        public PersonToPickupEPecas PersonToPickup { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Include)]
        public string Type { get; set; }
    }

    /// <summary>
    /// Only Title rejects a JSON null. Every other field, including the dimensions, may be null or
    /// missing.
    /// </summary>
    public class ProductSkuEPecas
    {
        [JsonProperty("skuId", NullValueHandling = NullValueHandling.Include)]
        public string SkuId { get; set; }

        [JsonProperty("sku", NullValueHandling = NullValueHandling.Include)]
        public string Sku { get; set; }

        [JsonProperty("height", NullValueHandling = NullValueHandling.Include)]
        public UnitEPecas Height { get; set; }

        [JsonProperty("length", NullValueHandling = NullValueHandling.Include)]
        public UnitEPecas Length { get; set; }

        /// <summary>
        /// Width stores nothing itself and reads and writes Widht, so the "width" and "widht" keys
        /// fill one value. When both appear, the one read later wins. Serialization writes both
        /// keys with the same value.
        /// </summary>
        [JsonProperty("width", NullValueHandling = NullValueHandling.Include)]
        public UnitEPecas Width 
        { 
          get => this.Widht;
          set => this.Widht = value;
        }

        /// <summary>
        /// This is the storage behind Width; changing it also changes what Width returns.
        /// </summary>
        [JsonProperty("widht", NullValueHandling = NullValueHandling.Include)]
        public UnitEPecas Widht { get; set; }

        [JsonProperty("weight", NullValueHandling = NullValueHandling.Include)]
        public UnitEPecas Weight { get; set; }

        [JsonProperty("requiresShipping", NullValueHandling = NullValueHandling.Include)]
        public bool RequiresShipping { get; set; }

        [JsonProperty("attributes", NullValueHandling = NullValueHandling.Include)]
        public AttributeEPecasMessage[] Attributes { get; set; }

        [JsonProperty("updatedAt", NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime UpdatedAt { get; set; }

        [Required]
        [JsonProperty("title", Required = Required.DisallowNull)]
        public string Title { get; set; }

        [JsonProperty("identifiers", NullValueHandling = NullValueHandling.Include)]
        public IdentifierEPecasMessage Identifiers { get; set; }

        [JsonProperty("options", NullValueHandling = NullValueHandling.Include)]
        public VariationOptionsEPecas[] options { get; set; }

        /// <summary>
        /// options and variationOptions bind to separate keys and separate arrays, with no merging
        /// between them.
        /// </summary>
        [JsonProperty("variationOptions", NullValueHandling = NullValueHandling.Include)]
        public VariationOptionsEPecas[]? VariationOptions { get; set; }

        private string skuId = "";

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Id rejects a JSON null; Name may be null.
    /// </summary>
    public class ProductVariationsEPecas
    {
        [Required]
        [JsonProperty("id", Required = Required.DisallowNull)]
        public string Id { get; set; }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Include)]
        public string? Name { get; set; }
    }

    /// <summary>
    /// Both promotion lists may be null, so callers check before they iterate.
    /// </summary>
    public class PromotionsEPecas
    {
        [JsonProperty("itemPromotions", NullValueHandling = NullValueHandling.Include)]
        public List<ItemPromotions> itemPromotions { get; set; }
        [JsonProperty("orderPromotions", NullValueHandling = NullValueHandling.Include)]
        public List<OrderPromotionsEPecas> orderPromotions { get; set; }
    }

    /// <summary>
    /// From and To are strings run through DateFormatConverter with a time-only pattern. Either key
    /// may be missing, but neither may be null.
    /// </summary>
    public class ScheduledDeliveryHoursEPecas
    {
        [JsonProperty("from", Required = Required.DisallowNull)]
        [JsonConverter(typeof(DateFormatConverter), "HH:mm:ss.fffZ")]
        public string From { get; set; }

        [JsonProperty("to", Required = Required.DisallowNull)]
        [JsonConverter(typeof(DateFormatConverter), "HH:mm:ss.fffZ")]
        public string To { get; set; }
    }

    /// <summary>
    /// documentNumber may be absent but not null; sellerId accepts null.
    /// </summary>
    public class SellerBrokerEPecas
    {
        [JsonProperty("documentNumber", Required = Required.DisallowNull)]
        public string documentNumber { get; set; }

        [JsonProperty("sellerId", NullValueHandling = NullValueHandling.Include)]
        public string? sellerId { get; set; }
    }

    /// <summary>
    /// Newtonsoft rejects nulls only on AddressLine1, City, State and ZipCode. ContactName, Number
    /// and Neighbourhood carry [Required] but accept null in JSON, so for those three only a
    /// DataAnnotations validator catches a missing value.
    /// </summary>
    public class ShipmentAddressEPecas
    {
        [JsonProperty("addressId", NullValueHandling = NullValueHandling.Include)]
        public string AddressId { get; set; }

        /// <summary>
        /// RequiredAttribute also fails on empty or whitespace strings by default, not just null.
        /// </summary>
        [Required]
        [JsonProperty("contactName", NullValueHandling = NullValueHandling.Include)]
        public string ContactName { get; set; }

        [JsonProperty("contactPhone", NullValueHandling = NullValueHandling.Include)]
        public string ContactPhone { get; set; }

        [JsonProperty("addressName", NullValueHandling = NullValueHandling.Include)]
        public string addressName { get; set; }

        [Required]
        [JsonProperty("addressLine1", Required = Required.DisallowNull)]
        public string AddressLine1 { get; set; }

        [JsonProperty("addressLine2", NullValueHandling = NullValueHandling.Include)]
        public string? AddressLine2 { get; set; }

        [Required]
        [JsonProperty("city", Required = Required.DisallowNull)]
        public string City { get; set; }

        [JsonProperty("country", NullValueHandling = NullValueHandling.Include)]
        public string Country { get; set; }

        [JsonProperty("description", NullValueHandling = NullValueHandling.Include)]
        public string Description { get; set; }

        [JsonProperty("firstName", NullValueHandling = NullValueHandling.Include)]
        public string FirstName { get; set; }

        [JsonProperty("lastName", NullValueHandling = NullValueHandling.Include)]
        public string LastName { get; set; }

        [Required]
        [JsonProperty("number", NullValueHandling = NullValueHandling.Include)]
        public string Number { get; set; }

        [Required]
        [JsonProperty("state", Required = Required.DisallowNull)]
        public string State { get; set; }

        [JsonProperty("telephone", NullValueHandling = NullValueHandling.Include)]
        public ShipmentTelephoneEPecas Telephone { get; set; }

        /// <summary>
        /// The nullable annotation doesn't stop validation: a null or blank Neighbourhood still
        /// fails [Required].
        /// </summary>
        [Required]
        [JsonProperty("neighbourhood", NullValueHandling = NullValueHandling.Include)]
        public string? Neighbourhood { get; set; }

        [Required]
        [JsonProperty("zipCode", Required = Required.DisallowNull)]
        public string ZipCode { get; set; }
    }

    /// <summary>
    /// Address must be non-null when present. The numeric fields are value types, so an absent key
    /// yields 0 and a JSON null for them fails conversion.
    /// </summary>
    public class ShipmentEPecas
    {
        [Required]
        [JsonProperty("address", Required = Required.DisallowNull)]
        public ShipmentAddressEPecas Address { get; set; }

        [JsonProperty("method", NullValueHandling = NullValueHandling.Include)]
        public string Method { get; set; }

        /// <summary>
        /// Discount, Cost and DaysToDelivery can't tell "absent" from zero.
        /// </summary>
        [JsonProperty("discount", NullValueHandling = NullValueHandling.Include)]
        public decimal Discount { get; set; }

        [JsonProperty("cost", NullValueHandling = NullValueHandling.Include)]
        public decimal Cost { get; set; }

        [JsonProperty("daysToDelivery", NullValueHandling = NullValueHandling.Include)]
        public long DaysToDelivery { get; set; }

        [JsonProperty("carrier", NullValueHandling = NullValueHandling.Include)]
        public string? Carrier { get; set; }

        [JsonProperty("trackingCode", NullValueHandling = NullValueHandling.Include)]
        public string TrackingCode { get; set; }

        [JsonProperty("trackingUrl", NullValueHandling = NullValueHandling.Include)]
        public string trackingUrl { get; set; }

        /// <summary>
        /// Amount is a decimal marked DisallowNull, so a JSON null is rejected and a missing key
        /// leaves 0.
        /// </summary>
        [Required]
        [JsonProperty("amount", Required = Required.DisallowNull)]
        public decimal Amount { get; set; }

        [JsonProperty("deliveryDate", NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? DeliveryDate { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Include)]
        public string? Type { get; set; }

        [JsonProperty("volumes", NullValueHandling = NullValueHandling.Include)]
        public ShipmentVolumesEPecasMessage[] Volumes { get; set; }
    }

    /// <summary>
    /// Reads the same JSON keys as ShipmentEPecas, so one shipment payload deserializes into either
    /// type. It differs in C# names (TrackingURL, TypeDesc) and holds Volumes as a List instead of
    /// an array.
    /// </summary>
    public class ShipmentFulfillmentEPecas
    {
        [Required]
        [JsonProperty("address", Required = Required.DisallowNull)]
        public ShipmentAddressEPecas Address { get; set; }

        [JsonProperty("method", NullValueHandling = NullValueHandling.Include)]
        public string Method { get; set; }

        [JsonProperty("discount", NullValueHandling = NullValueHandling.Include)]
        public decimal Discount { get; set; }

        /// <summary>
        /// Cost sets no NullValueHandling and uses the serializer's default, which makes no
        /// difference for a non-nullable decimal.
        /// </summary>
        [JsonProperty("cost")]
        public decimal Cost { get; set; }

        [JsonProperty("daysToDelivery", NullValueHandling = NullValueHandling.Include)]
        public long DaysToDelivery { get; set; }

        [JsonProperty("trackingCode", NullValueHandling = NullValueHandling.Include)]
        public string TrackingCode { get; set; }

        [JsonProperty("trackingUrl", NullValueHandling = NullValueHandling.Include)]
        public string TrackingURL { get; set; }

        [JsonProperty("carrier", NullValueHandling = NullValueHandling.Include)]
        public string? Carrier { get; set; }

        [Required]
        [JsonProperty("amount", Required = Required.DisallowNull)]
        public decimal Amount { get; set; }

        [JsonProperty("deliveryDate", NullValueHandling = NullValueHandling.Include)]
        [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
        public DateTime? DeliveryDate { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Include)]
        public string? TypeDesc { get; set; }

        [JsonProperty("volumes", NullValueHandling = NullValueHandling.Include)]
        public List<ShipmentVolumesEPecasMessage> Volumes { get; set; }
    }

    /// <summary>
    /// All three fields accept null, so a telephone object may arrive with any part missing.
    /// </summary>
    public class ShipmentTelephoneEPecas
    {
        [JsonProperty("countryCode", NullValueHandling = NullValueHandling.Include)]
        public string CountryCode { get; set; }

        [JsonProperty("number", NullValueHandling = NullValueHandling.Include)]
        public string Number { get; set; }

        [JsonProperty("type", NullValueHandling = NullValueHandling.Include)]
        public string? Type { get; set; }
    }

    /// <summary>
    /// The four dimensions may be absent but never null. volume and Items carry no such rule.
    /// </summary>
    public class ShipmentVolumesEPecasMessage
    {
        [Required]
        [JsonProperty("height", Required = Required.DisallowNull)]
        public UnitEPecas Height { get; set; }

        [Required]
        [JsonProperty("length", Required = Required.DisallowNull)]
        public UnitEPecas Length { get; set; }

        [Required]
        [JsonProperty("weight", Required = Required.DisallowNull)]
        public UnitEPecas Weight { get; set; }

        [Required]
        [JsonProperty("width", Required = Required.DisallowNull)]
        public UnitEPecas Width { get; set; }

        [JsonProperty("items", NullValueHandling = NullValueHandling.Include)]
        public List<VolumesItemsAleph> Items { get; set; }

        /// <summary>
        /// totalQuantity is an int here, unlike the string quantities on StockEPecas, so a
        /// fractional JSON number does not convert into it.
        /// </summary>
        [JsonProperty("totalQuantity", NullValueHandling = NullValueHandling.Include)]
        public int totalQuantity { get; set; }

        [JsonProperty("volume", NullValueHandling = NullValueHandling.Include)]
        public UnitEPecas volume { get; set; }
    }

    /// <summary>
    /// A generic id/name pair; both values may be null.
    /// </summary>
    public class SimpleObjectEPecasMessage
    {
        [JsonProperty("id", NullValueHandling = NullValueHandling.Include)]
        public string? Id { get; set; }

        [JsonProperty("name", NullValueHandling = NullValueHandling.Include)]
        public string Name { get; set; }
    }
}
