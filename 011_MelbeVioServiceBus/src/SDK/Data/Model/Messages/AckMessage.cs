/*
 * Acknowledgement holding an entity id, a receipt id, the referenced message id, an ack type and
 * the feedback content. Model and Type are kept out of the JSON. Type travels instead as its enum
 * name through TypeDesc, and every serialized key is required.
 */
using MelbeVio.ServiceBus.Data.Model.Enumerator;
using MelbeVio.ServiceBus.Data.Model.Messages;
using MelbeVio.ServiceBus.SDK.Data.Model.Enumerator;
using Newtonsoft.Json;
using System;
using System.ComponentModel.DataAnnotations;
using TypesofAck = MelbeVio.ServiceBus.SDK.Data.Model.Enumerator.TypesofAck;

namespace MelbeVio.ServiceBus.SDK.Data.Model.Messages
{
    public class AckMessage
    {
        /// <summary>
        /// Not serialized; getEntityId reads it to choose an id field name.
        /// </summary>
        [JsonIgnore]
        public CanonicalModel Model { get; set; }

        [Required]
        [JsonProperty("entityId", Required = Required.Always)]
        public string EntityId { get; set; }

        /// <summary>
        /// Maps the canonical model to the name of the field that identifies that entity. For
        /// example, customer gives "customerId"; stock, price and sku give "skuId"; order,
        /// orderPayments, orderPaymentStatus, orderCancellation and fulfillmentStatus give
        /// "orderId"; dumpRequest gives "topicId"; product gives "productId"; location gives
        /// "locationId".
        /// </summary>
        private string getEntityId()
        {
            string entityId ="";

            switch (Model)
            {
                case CanonicalModel.customer:
                    entityId = "customerId";
                    break;
                case CanonicalModel.dumpRequest:
                    entityId = "topicId";
                    break;
                case CanonicalModel.fulfillmentStatus:
                    entityId = "orderId";
                    break;
                case CanonicalModel.stock:
                    entityId = "skuId";
                    break;
                case CanonicalModel.order:
                    entityId = "orderId";
                    break;
                case CanonicalModel.orderPayments:
                    entityId = "orderId";
                    break;
                case CanonicalModel.orderPaymentStatus:
                    entityId = "orderId";
                    break;
                case CanonicalModel.price:
                    entityId = "skuId";
                    break;
                case CanonicalModel.product:
                    entityId = "productId";
                    break;
                case CanonicalModel.sku:
                    entityId = "skuId";
                    break;
                case CanonicalModel.location:
                    entityId = "locationId";
                    break;
                case CanonicalModel.orderCancellation:
                    entityId = "orderId";
                    break;
                // These models, and any value outside the listed cases, have no id field name
                // here, so the result stays the empty string.
                case CanonicalModel.fulfillmentTreatmentItem:
                    break;
                case CanonicalModel.fulfillmentTreatment:
                    break;
                case CanonicalModel.orderContactAddress:
                    break;
                case CanonicalModel.orderCustomerContact:
                    break;
                case CanonicalModel.orderCustomer:
                    break;
                case CanonicalModel.orderInRequest:
                    break;
                case CanonicalModel.orderItems:
                    break;
                case CanonicalModel.paymentRequest:
                    break;
                case CanonicalModel.salesman:
                    break;
                default:
                    break;
            }

            return entityId;
        }

        [Required]
        [JsonProperty("receiptId", Required = Required.Always)]
        public string receiptId { get; set; }
        [Required]
        [JsonProperty("referenceMessageId", Required = Required.Always)]
        public string ReferenceMessageId { get; set; }
        /// <summary>
        /// Serialized through TypeDesc instead of as a number.
        /// </summary>
        [JsonIgnore]
        public TypesofAck Type { get; set; }

        [Required]
        [JsonProperty("type", Required = Required.Always)]
        public string TypeDesc
        {
            // Reading yields the member name of Type. Writing parses a name back with Enum.Parse,
            // which is case-sensitive here and throws on a null or unknown name, so
            // deserialization fails; numeric strings are accepted as raw values.
            get => Enum.GetName(typeof(TypesofAck), Type);
            set => Type = (TypesofAck)Enum.Parse(typeof(TypesofAck), value);
        }

        /// <summary>
        /// Deserialization fails when feedbackContent is missing or null.
        /// </summary>
        [Required]
        [JsonProperty("feedbackContent", Required = Required.Always)]
        public FeedbackContent FeedbackContent { get; set; }
    }
}
