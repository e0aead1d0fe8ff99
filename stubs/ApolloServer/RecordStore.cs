// Stand-in for the Apollo ERP HTTP API: the records it serves, kept in memory per method and Empresa/Revenda.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace ApolloServer
{
    /// <summary>
    /// One read method and its write method (either may be empty), the property that wraps the
    /// read reply, and the fields that identify a record (the first one present is used).
    /// </summary>
    public sealed class MethodDef
    {
        public string Read, Write, Wrapper;
        public string[] Ids;

        public static readonly MethodDef[] All =
        {
            new MethodDef("getListClientes", "postDadosCliente", "customer", "customerId"),
            new MethodDef("BuscarFulfillmentStatus", "EnviarFulfillmentStatus", "OrdersStatus", "fulfillmentId"),
            new MethodDef("getListStock", "", "stock", "skuId"),
            new MethodDef("", "postDadosPedido", "order", "orderId"),
            new MethodDef("getPagamentoPedido", "postPagamentoPedido", "orderPayment", "orderId"),
            new MethodDef("getPrecoProduto", "", "price", "skuId"),
            new MethodDef("getListProdutos", "", "product", "productId"),
            new MethodDef("getListSku", "", "sku", "skuId"),
            new MethodDef("BuscarLocation", "", "location", "locationId"),
            new MethodDef("", "postFeedback", "feedback", "feedbackId", "messageId"),
            new MethodDef("getStatusPedido", "postCancelarPedido", "OrdersStatus", "orderId"),
            new MethodDef("BuscarCarrierOrderNotify", "", "carrierOrderNotify", "fulfillmentId"),
            new MethodDef("BuscarOrderTreatment", "OrderTreatment", "orderTreatment", "treatmentId", "fulfillmentId"),
            new MethodDef("BuscarOrderException", "", "ordersExceptions", "fulfillmentId")
        };

        private MethodDef(string read, string write, string wrapper, params string[] ids)
        {
            Read = read;
            Write = write;
            Wrapper = wrapper;
            Ids = ids;
        }

        /// <summary>
        /// Records of a pair live under the read method's name; those of a write-only method under its own.
        /// </summary>
        public string Collection { get { return Read != "" ? Read : Write; } }

        public bool IsRead(string method)
        {
            return Read.Equals(method, StringComparison.OrdinalIgnoreCase);
        }

        public static MethodDef Find(string method)
        {
            return All.FirstOrDefault(m => m.IsRead(method) || m.Write.Equals(method, StringComparison.OrdinalIgnoreCase));
        }

        public string KeyOf(JsonObject record)
        {
            return Ids.Select(id => record[id]).FirstOrDefault(v => v != null)?.ToString();
        }
    }

    /// <summary>
    /// Records loaded from {"stores":[{"Empresa":1,"Revenda":1,"records":{"getListStock":[…],…}}]}.
    /// A record's change date is its "updatedAt" (none: always changed); one with no Empresa/Revenda is seen by every pair.
    /// </summary>
    public sealed class RecordStore
    {
        public const string ChangeDate = "updatedAt";

        private sealed class Entry
        {
            public long? Empresa, Revenda;
            public string Collection, Key;
            public JsonObject Record;
            public DateTime? Changed;
        }

        private readonly object gate = new object();
        private readonly List<Entry> entries = new List<Entry>();

        public int Count { get { lock (gate) return entries.Count; } }

        public static RecordStore Load(string file)
        {
            RecordStore store = new RecordStore();
            if (file == null)
                return store;
            JsonArray stores = JsonNode.Parse(File.ReadAllText(file), null, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip })["stores"] as JsonArray ?? new JsonArray();
            foreach (JsonObject scope in stores.OfType<JsonObject>())
            {
                foreach (KeyValuePair<string, JsonNode> method in scope["records"] as JsonObject ?? new JsonObject())
                {
                    MethodDef def = MethodDef.Find(method.Key);
                    foreach (JsonObject record in (method.Value as JsonArray ?? new JsonArray()).OfType<JsonObject>())
                    {
                        store.entries.Add(new Entry
                        {
                            Empresa = Number(scope["Empresa"]),
                            Revenda = Number(scope["Revenda"]),
                            Collection = def != null ? def.Collection : method.Key,
                            Key = def?.KeyOf(record),
                            Record = (JsonObject)record.DeepClone(),
                            Changed = Date(record[ChangeDate])
                        });
                    }
                }
            }
            return store;
        }

        /// <summary>
        /// Copies of the records of a method (a read or write name) for that Empresa/Revenda.
        /// </summary>
        public List<JsonObject> Get(string method, long? empresa, long? revenda)
        {
            MethodDef def = MethodDef.Find(method);
            string collection = def != null ? def.Collection : method;
            lock (gate)
                return entries.Where(x => x.Collection == collection && InScope(x, empresa, revenda))
                    .Select(x => (JsonObject)x.Record.DeepClone()).ToList();
        }

        /// <summary>
        /// The records of Empresa/Revenda changed after updatedAfter (and in "status", and kit or not
        /// as "kits" asks), oldest change first. pageNumber counts from 0 over pages of pageSize
        /// (no pageSize: one page); pageNumber -1 gives the first page with "registros" (records
        /// found) and "paginas" (pages, at least 1) on each item. Reply: {"<wrapper>":[…]}.
        /// </summary>
        public string Read(MethodDef def, JsonObject p)
        {
            long? empresa = Number(p["Empresa"]), revenda = Number(p["Revenda"]);
            DateTime after = Date(p["updatedAfter"]) ?? DateTime.MinValue;
            int page = (int)(Number(p["pageNumber"]) ?? 0);
            int size = (int)(Number(p["pageSize"]) ?? 0);
            HashSet<string> status = p["status"] is JsonArray list
                ? new HashSet<string>(list.Select(s => s?.ToString()), StringComparer.OrdinalIgnoreCase) : null;
            bool kits = p["kits"]?.ToString().ToLowerInvariant() == "true";

            List<JsonObject> found;
            lock (gate)
                found = entries.Where(x => x.Collection == def.Collection && InScope(x, empresa, revenda) && (x.Changed == null || x.Changed > after))
                    .Where(x => status == null || status.Contains(x.Record["status"]?.ToString() ?? ""))
                    .Where(x => (x.Record["kit"]?.ToString().ToLowerInvariant() == "true") == kits)
                    .OrderBy(x => x.Changed)
                    .Select(x => (JsonObject)x.Record.DeepClone()).ToList();

            int pages = size > 0 ? Math.Max(1, (found.Count + size - 1) / size) : 1;
            IEnumerable<JsonObject> slice = page < -1 ? Enumerable.Empty<JsonObject>()
                : size > 0 ? found.Skip(Math.Max(page, 0) * size).Take(size)
                : page <= 0 ? found : Enumerable.Empty<JsonObject>();
            JsonArray items = new JsonArray();
            foreach (JsonObject item in slice)
            {
                if (page == -1)
                {
                    item["registros"] = found.Count;
                    item["paginas"] = pages;
                }
                items.Add(item);
            }
            return new JsonObject { [def.Wrapper] = items }.ToJsonString(ApolloApi.Json);
        }

        /// <summary>
        /// Stores the object in Parametros (under whatever name it was posted) as a record of the
        /// method's pair, stamped with the change date now: it replaces the records with the same
        /// id of that Empresa/Revenda (of any, when the body names none), else it is added.
        /// Reply: {"<name>":record}.
        /// </summary>
        public string Write(MethodDef def, JsonObject p, out HttpStatusCode status)
        {
            KeyValuePair<string, JsonNode> posted = p.FirstOrDefault(kv => kv.Value is JsonObject);
            status = HttpStatusCode.OK;
            if (posted.Key == null)
            {
                status = HttpStatusCode.BadRequest;
                return ApolloApi.Error(status, "Parametros sem registro para gravar", def.Write);
            }
            JsonObject record = (JsonObject)posted.Value.DeepClone();
            DateTime now = DateTime.UtcNow;
            record[ChangeDate] = now.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
            long? empresa = Number(p["Empresa"]), revenda = Number(p["Revenda"]);
            string key = def.KeyOf(record);
            lock (gate)
            {
                List<Entry> same = key == null ? new List<Entry>()
                    : entries.Where(x => x.Collection == def.Collection && x.Key == key && (empresa == null || InScope(x, empresa, revenda))).ToList();
                foreach (Entry entry in same)
                {
                    entry.Record = (JsonObject)record.DeepClone();
                    entry.Changed = now;
                }
                if (same.Count == 0)
                    entries.Add(new Entry { Empresa = empresa, Revenda = revenda, Collection = def.Collection, Key = key, Record = (JsonObject)record.DeepClone(), Changed = now });
            }
            return new JsonObject { [posted.Key] = record }.ToJsonString(ApolloApi.Json);
        }

        private static bool InScope(Entry x, long? empresa, long? revenda)
        {
            return x.Empresa == null || (x.Empresa == empresa && x.Revenda == revenda);
        }

        private static long? Number(JsonNode node)
        {
            return node != null && long.TryParse(node.ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long n) ? n : (long?)null;
        }

        private static DateTime? Date(JsonNode node)
        {
            return node != null && DateTime.TryParse(node.ToString(), CultureInfo.InvariantCulture,
                DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out DateTime d) ? d : (DateTime?)null;
        }
    }
}
