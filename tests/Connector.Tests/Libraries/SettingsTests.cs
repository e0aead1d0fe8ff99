/*
 * Unit checks of the model library, run without the program. They cover the connection string
 * built from an engine with an encrypted password, the fixed date format of a payment message, the
 * JSON field names of some messages, how SkuId trims its prefix, and bus replies whose messages
 * field may be an object.
 */
using System;
using MelbeVio.ServiceBus.Data.Model.Configuration;
using MelbeVio.ServiceBus.Data.Model.Messages;
using MelbeVio.ServiceBus.Data.Model.Messages.Result;
using MelbeVio.ServiceBus.SDK.Data.Model.Messages;
using Newtonsoft.Json;
using Xunit;

namespace Connector.Tests.Libraries
{
    public class SettingsTests
    {
        [Fact]
        public void EngineDecryptsThePasswordEncryptedWithItsKey()
        {
            // Encrypting the same text with the same key twice gives different output, yet both
            // are Base64; FromBase64String throws if they are not.
            var encrypted = Cryptography.EncryptString("s3cret;pwd", "key-1");
            Assert.NotEqual(encrypted, Cryptography.EncryptString("s3cret;pwd", "key-1"));
            Convert.FromBase64String(encrypted);

            var engine = new Engine { Server = "db", Database = "conector", DatabaseUser = "sa", DatabasePassword = encrypted, CriptoKey = "key-1", ConnectionTimeout = 30 };
            // The decrypted password is inserted as it is, so its ';' is not escaped in the
            // connection string.
            Assert.Equal("Server=db;Database=conector;User Id=sa;Password=s3cret;pwd;Connection Timeout=30", engine.GetConnectionString());

            // With TrustedConnection set, the connection string carries no password part at all.
            engine.TrustedConnection = true;
            Assert.DoesNotContain("Password", engine.GetConnectionString());
        }

        [Fact]
        public void DateConverterWritesAndReadsTheFixedFormat()
        {
            // The date is written in UTC form with milliseconds, so 123 ms survive the round trip.
            // JSON that lacks the date fails to deserialize instead of yielding a default date.
            var paid = new PaidAleph { amount = 10.5m, applicationId = "app", Date = new DateTime(2024, 3, 9, 14, 5, 7, 123) };
            var json = JsonConvert.SerializeObject(paid);
            Assert.Contains("\"date\":\"2024-03-09T14:05:07.123Z\"", json);
            Assert.Equal(paid.Date, JsonConvert.DeserializeObject<PaidAleph>(json).Date);
            Assert.Throws<JsonSerializationException>(() => JsonConvert.DeserializeObject<PaidAleph>("{\"amount\":1,\"applicationId\":\"a\"}"));
        }

        [Fact]
        public void MessagesKeepTheirFieldsThroughJson()
        {
            var customer = new CustomerCreditsCustomerMessage { Street = "Rua A" };
            // ToJson writes indented JSON, hence ": " with a space, with camel-case names that
            // also read back.
            Assert.Contains("\"street\": \"Rua A\"", customer.ToJson());
            Assert.Equal("Rua A", JsonConvert.DeserializeObject<CustomerCreditsCustomerMessage>("{\"street\":\"Rua A\"}").Street);

            // Setting SkuId strips the "SKU-" prefix, so "SKU-123-A" becomes "123-A". Setting an
            // already stripped "123" keeps "123" for both sku classes.
            Assert.Equal("123-A", new OrderItemSkuAleph { SkuId = "SKU-123-A" }.SkuId);
            Assert.Equal("123", new OrderItemSkuAleph { SkuId = new OrderItemSkuAleph { SkuId = "SKU-123" }.SkuId }.SkuId);
            Assert.Equal("123", new OrderItemSkuEPecas { SkuId = new OrderItemSkuEPecas { SkuId = "SKU-123" }.SkuId }.SkuId);

            // Latitude and longitude are read as decimal, so -23.5505 and -46.6333 come back
            // exactly.
            var address = JsonConvert.DeserializeObject<ShipmentAddressEPecas>(
                "{\"addressLine1\":\"Rua A\",\"city\":\"c\",\"number\":\"1\",\"state\":\"SP\",\"zipCode\":\"0\",\"latitude\":-23.5505,\"longitude\":-46.6333}");
            Assert.Equal(-23.5505m, address.Latitude);
            Assert.Equal(-46.6333m, JsonConvert.DeserializeObject<LocationAddress>("{\"city\":\"c\",\"country\":\"BR\",\"neighbourhood\":\"n\",\"number\":\"1\",\"state\":\"SP\",\"zipCode\":\"0\",\"longitude\":-46.6333}").Longitude);
        }

        [Fact]
        public void BusRepliesReadAsMessagesOrNone()
        {
            // Body keeps the raw JSON of the message. An empty object in place of the messages
            // array reads as an empty list rather than failing.
            var consumed = JsonConvert.DeserializeObject<BusServiceResultData>("{\"messages\":[{\"messageId\":\"m1\",\"receiptId\":\"r1\",\"body\":{\"id\":1}}]}");
            Assert.Equal("r1", Assert.Single(consumed.Messages).ReceiptId);
            Assert.Equal("{\"id\":1}", JsonConvert.SerializeObject(consumed.Messages[0].Body));

            Assert.Empty(JsonConvert.DeserializeObject<BusServiceResultData>("{\"messages\":{}}").Messages);
        }
    }
}
