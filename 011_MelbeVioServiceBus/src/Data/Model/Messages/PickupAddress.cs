/*
 * Maps a pickup address to and from JSON with Json.NET. Keys marked Required.AllowNull must appear
 * in incoming JSON, though their value may be null. The other members are optional and are left
 * out of the output when null. The DataAnnotations [Required] marks are not read by Json.NET; only
 * a validator acts on them.
 */
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
	public class PickupAddress
	{

    [Required]
    [JsonProperty("addressId", Required = Required.AllowNull)]
    public string AddressId { get; set; }

    [Required]
    [JsonProperty("addressLine1", Required = Required.AllowNull)]
    public string AddressLine1 { get; set; }

    [JsonProperty("addressLine2", NullValueHandling = NullValueHandling.Ignore)]
    public string AddressLine2 { get; set; }

    [JsonProperty("addressName", NullValueHandling = NullValueHandling.Ignore)]
    public string AddressName { get; set; }

    [Required]
    [JsonProperty("city", Required = Required.AllowNull)]
    public string City { get; set; }

    [JsonProperty("contactName", NullValueHandling = NullValueHandling.Ignore)]
    public string ContactName { get; set; }

    [JsonProperty("contactPhone", NullValueHandling = NullValueHandling.Ignore)]
    public string ContactPhone { get; set; }

    [JsonProperty("country", NullValueHandling = NullValueHandling.Ignore)]
    public string Country { get; set; }

    /// <summary>
    /// Default is a bool, so it is written on every serialization and reads as false until set. A
    /// JSON that lacks the key fails deserialization.
    /// </summary>
    [Required]
    [JsonProperty("default", Required = Required.AllowNull)]
    public bool Default { get; set; }

    /// <summary>
    /// A decimal is never null, so NullValueHandling.Ignore never omits latitude or longitude from
    /// output; an unset value is written as 0. A JSON null is skipped and leaves the property at 0.
    /// </summary>
    [JsonProperty("latitude", NullValueHandling = NullValueHandling.Ignore)]
    public decimal Latitude { get; set; }

    [JsonProperty("longitude", NullValueHandling = NullValueHandling.Ignore)]
    public decimal Longitude { get; set; }

    [Required]
    [JsonProperty("neighbourhood", Required = Required.AllowNull)]
    public string Neighbourhood { get; set; }

    [JsonProperty("notes", NullValueHandling = NullValueHandling.Ignore)]
    public string Notes { get; set; }

    [Required]
    [JsonProperty("number", Required = Required.AllowNull)]
    public string Number { get; set; }

    [Required]
    [JsonProperty("state", Required = Required.AllowNull)]
    public string State { get; set; }

    [Required]
    [JsonProperty("zipCode", Required = Required.AllowNull)]
    public string ZipCode { get; set; }
	}
}
