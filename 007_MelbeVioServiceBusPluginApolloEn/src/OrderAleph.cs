/*
 * Models a full order, including channel, fulfillments, payments, items, billing address, customer
 * and promotions, and implements the engine's entity interface for it. ToObject deserializes a
 * single order, and Bind then rewrites each payment's credit-card issuer code through the enum
 * translation table. Change versions are fixed at 0.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Engine;
using MelbeVio.ServiceBus.Data.Model.Engine.Interfaces;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using MelbeVio.ServiceBus.SDK.Data.Model.Configuration;
using Newtonsoft.Json;
using CanonicalTotalRegistroResponse = MelbeVio.ServiceBus.SDK.Data.Model.Others.CanonicalTotalRegistroResponse;

namespace MelbeVio.ServiceBus.Plugin.Apollo.Entities
{
	public class OrderAleph : IDisposable, IEntity
	{
		[JsonProperty("total", NullValueHandling = NullValueHandling.Ignore)]
		public double Total { get; set; }
		
		[JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
		public string Status { get; set; }
		
		/// <summary>
		/// Eight keys must be present when deserializing, even as null: orderId, channelType,
		/// pointOfSaleId, paymentStatus, brandId, companyId, billingAddress and discount. A missing
		/// one throws JsonSerializationException.
		/// </summary>
		[Required]
		[JsonProperty("orderId", Required = Required.AllowNull)]
		public string OrderId { get; set; }
		
		[Required]
		[JsonProperty("channelType", Required = Required.AllowNull)]
		public string ChannelTypeDesc { get; set; }
		
		[JsonProperty("device", NullValueHandling = NullValueHandling.Ignore)]
		public string Device { get; set; }
		
		[Required]
		[JsonProperty("pointOfSaleId", Required = Required.AllowNull)]
		public string PointOfSaleId { get; set; }
		
		[JsonProperty("fulfillments", NullValueHandling = NullValueHandling.Ignore)]
		public List<FulfillmentAleph> Fulfillments { get; set; }
		
		/// <summary>
		/// placedAt is formatted by DateFormatConverter with the given pattern, and because it is a
		/// value type it is always written.
		/// </summary>
		[JsonProperty("placedAt", NullValueHandling = NullValueHandling.Ignore)]
		[JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]
		public DateTimeOffset PlacedAt { get; set; }
		
		[Required]
		[JsonProperty("paymentStatus", Required = Required.AllowNull)]
		public string PaymentStatus { get; set; }
		
		[Required]
		[JsonProperty("brandId", Required = Required.AllowNull)]
		public string BrandId { get; set; }
		
		[JsonProperty("payments", NullValueHandling = NullValueHandling.Ignore)]
		public List<OrderPaymentAleph> Payments { get; set; }
		
		[Required]
		[JsonProperty("companyId", Required = Required.AllowNull)]
		public string CompanyId { get; set; }
		
		[JsonProperty("items", NullValueHandling = NullValueHandling.Ignore)]
		public List<OrderItemAleph> Items { get; set; }
		
		[Required]
		[JsonProperty("billingAddress", Required = Required.AllowNull)]
		public OrderCustomerAddress BillingAddress { get; set; }
		
		[JsonProperty("customer", NullValueHandling = NullValueHandling.Ignore)]
		public OrderCustomerAleph Customer { get; set; }
		
		[Required]
		[JsonProperty("discount", Required = Required.AllowNull)]
		public long Discount { get; set; }
		
		[JsonProperty("promotions", NullValueHandling = NullValueHandling.Ignore)]
		public PromotionsAleph Promotions { get; set; }
		
		[JsonProperty("tags", NullValueHandling = NullValueHandling.Ignore)]
		public string[] Tags { get; set; }
		
		
		[JsonProperty("attributes", NullValueHandling = NullValueHandling.Ignore)]
		public AttributeAlephMessage attributes { get; set; }

		
		[JsonProperty("details", NullValueHandling = NullValueHandling.Ignore)]
		public OrderDetailsAleph Details { get; set; }

		#region Interface: IEntity


		/// <summary>
		/// Every order reports version 0, so versions cannot rank one order above another.
		/// </summary>
		public long GetChangeVersion()
		{
			return 0;
		}

		/// <summary>
		/// Always returns 0; Cast is lazy and never enumerated here, so entities of other types do
		/// not throw.
		/// </summary>
		public long GetMaxChangeVersion(IEnumerable<IEntity> entities)
		{
			var entitiesFormatted = entities.Cast<OrderAleph>();

			return 0;
		}

		public string GetRecordId()
		{
			throw new NotImplementedException();
		}

		public string ToJson()
		{
			return JsonConvert.SerializeObject(this, Formatting.Indented);
		}

		/// <summary>
		/// Works on the passed entity, not on this instance, which must be an OrderAleph or the
		/// cast throws InvalidCastException. Payments are changed in place and the same object is
		/// returned.
		/// </summary>
		public IEntity Bind(IEntity entity, EnumTranslations EnumTranslations)
		{
			entity = BindCreditCard((OrderAleph)entity, EnumTranslations);

			return entity;
		}

		/// <summary>
		/// Deserializes exactly one order and wraps it in a one-element array; for the JSON literal
		/// null, that element is null.
		/// </summary>
		public IEntity[] ToObject(string json, IClientConfiguration clientConfig, Engine engine)
		{
			var ret = JsonConvert.DeserializeObject<OrderAleph>(json);

			return new IEntity[1]
			{
				ret
			};
		}

		/// <summary>
		/// Leaves orders with no payments list unchanged; otherwise translates each payment in
		/// turn.
		/// </summary>
		private OrderAleph BindCreditCard(OrderAleph entity, EnumTranslations EnumTranslations)
		{
			if (entity.Payments == null)
				return entity;

			foreach (var payment in entity.Payments)
			{
				BindTypesOfCreditCards(EnumTranslations, payment);
			}

			return entity;
		}

		/// <summary>
		/// Rewrites the issuer's Standard code using the translation table whose Name matches the
		/// TypesOfCreditCards type name; an entry with Name "A" and Value "B" turns Standard "A"
		/// into "B". Payments lacking details, card, issuer or Standard, and codes with no matching
		/// entry, stay as they are.
		/// </summary>
		private static void BindTypesOfCreditCards(EnumTranslations EnumTranslations, OrderPaymentAleph item)
		{
			if (item.Details != null && item.Details.CreditCard != null && item.Details.CreditCard.Issuer != null &&
				item.Details.CreditCard.Issuer.Standard != null)
			{
				// The table lookup runs again for each payment, and the null checks skip null
				// entries in Translation and Values.
				EnumTranslation enumTranslation = EnumTranslations.Translation.FirstOrDefault(s => s != null && s.Name == typeof(TypesOfCreditCards).Name);

				if (enumTranslation != null)
				{
					var valor = enumTranslation.Values.FirstOrDefault(v => v != null && v.Name == item.Details.CreditCard.Issuer.Standard);

					if (valor != null && valor is EnumValue)
						item.Details.CreditCard.Issuer.Standard = valor.Value;
				}
			}
		}

		/// <summary>
		/// Returns a fresh default response on every call.
		/// </summary>
		public CanonicalTotalRegistroResponse GetTotalRegistroResponse()
		{
			return new CanonicalTotalRegistroResponse();
		}

		#endregion

		#region Interface: IDisposable

		/// <summary>
		/// Frees nothing; it only suppresses finalization.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
