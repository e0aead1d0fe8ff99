// Stand-in MongoDB server: the in-memory databases and the commands the driver sends.
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;

namespace MongoServer
{
    public partial class Server
    {
        private sealed class Collection
        {
            public readonly List<BsonDocument> Docs = new List<BsonDocument>();
            public readonly List<BsonDocument> Indexes = new List<BsonDocument>
            {
                new BsonDocument { { "v", 2 }, { "key", new BsonDocument("_id", 1) }, { "name", "_id_" } }
            };
        }

        private sealed class Cursor
        {
            public string Ns;
            public List<BsonDocument> Docs;
            public int Position;
        }

        private readonly object _sync = new object();
        private readonly Dictionary<string, Dictionary<string, Collection>> _databases = new Dictionary<string, Dictionary<string, Collection>>();
        private readonly Dictionary<long, Cursor> _cursors = new Dictionary<long, Cursor>();
        private long _nextCursor;
        private BsonTimestamp _clusterTime = new BsonTimestamp(0, 0);

        private BsonDocument Run(string db, BsonDocument cmd, int connection)
        {
            BsonDocument reply;
            lock (_sync)
            {
                try
                {
                    reply = Execute(db, cmd.GetElement(0).Name, cmd, connection);
                    reply["ok"] = 1.0;
                }
                catch (Exception e)
                {
                    var error = e as MongoError ?? new MongoError(14, "TypeMismatch", e.Message);
                    reply = new BsonDocument { { "ok", 0.0 }, { "errmsg", error.Message }, { "code", error.Code }, { "codeName", error.CodeName } };
                }
                // The cluster time the driver gossips back, and the operation time of this answer.
                int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                _clusterTime = now > _clusterTime.Timestamp ? new BsonTimestamp(now, 1) : new BsonTimestamp(_clusterTime.Timestamp, _clusterTime.Increment + 1);
                reply["$clusterTime"] = new BsonDocument
                {
                    { "clusterTime", _clusterTime },
                    { "signature", new BsonDocument { { "hash", new BsonBinaryData(new byte[20]) }, { "keyId", 0L } } }
                };
                reply["operationTime"] = _clusterTime;
            }
            return reply;
        }

        private BsonDocument Execute(string db, string name, BsonDocument cmd, int connection)
        {
            switch (name)
            {
                case "hello": return Hello(false, connection);
                case "isMaster": case "ismaster": return Hello(true, connection);
                case "ping": case "endSessions": case "commitTransaction": case "abortTransaction": return new BsonDocument();
                case "buildInfo": case "buildinfo":
                    return new BsonDocument { { "version", "6.0.0" }, { "versionArray", new BsonArray { 6, 0, 0, 0 } }, { "bits", 64 }, { "maxBsonObjectSize", 16 * 1024 * 1024 } };
                case "insert": return Insert(db, cmd);
                case "update": return Update(db, cmd);
                case "delete": return Delete(db, cmd);
                case "find": return Find(db, cmd);
                case "getMore": return GetMore(cmd);
                case "killCursors": return KillCursors(cmd);
                case "count": return Count(db, cmd);
                case "aggregate": return Aggregate(db, cmd);
                case "createIndexes": return CreateIndexes(db, cmd);
                case "listIndexes": return ListIndexes(db, cmd);
                case "dropIndexes": return DropIndexes(db, cmd);
                case "listCollections": return ListCollections(db, cmd);
                case "listDatabases": return ListDatabases(cmd);
                case "create": return Create(db, cmd);
                case "drop": return Drop(db, cmd);
                case "dropDatabase":
                    _databases.Remove(db);
                    return new BsonDocument("dropped", db);
                default: throw new MongoError(59, "CommandNotFound", $"no such command: '{name}'");
            }
        }

        private Collection Get(string db, string name, bool create)
        {
            if (!_databases.TryGetValue(db, out var collections))
            {
                if (!create) return null;
                _databases[db] = collections = new Dictionary<string, Collection>();
            }
            if (!collections.TryGetValue(name, out var collection) && create) collections[name] = collection = new Collection();
            return collection;
        }

        private static MongoError NamespaceNotFound(string ns) => new MongoError(26, "NamespaceNotFound", "ns not found: " + ns);

        private static IEnumerable<BsonDocument> Matching(Collection c, BsonValue filter) =>
            c == null ? Enumerable.Empty<BsonDocument>() : c.Docs.Where(d => Query.Matches(d, filter?.AsBsonDocument ?? new BsonDocument()));

        private static BsonDocument WriteError(int index, MongoError e) =>
            new BsonDocument { { "index", index }, { "code", e.Code }, { "codeName", e.CodeName }, { "errmsg", e.Message } };

        private static void IdFirst(BsonDocument doc)
        {
            var id = doc.GetValue("_id", null) ?? ObjectId.GenerateNewId();
            doc.Remove("_id");
            doc.InsertAt(0, new BsonElement("_id", id));
        }

        private static void AddDocument(Collection c, string ns, BsonDocument doc)
        {
            IdFirst(doc);
            if (c.Docs.Any(x => Query.Compare(x["_id"], doc["_id"]) == 0))
                throw new MongoError(11000, "DuplicateKey", $"E11000 duplicate key error collection: {ns} index: _id_ dup key: {{ _id: {doc["_id"]} }}");
            c.Docs.Add(doc);
        }

        private BsonDocument Insert(string db, BsonDocument cmd)
        {
            var name = cmd["insert"].AsString;
            var c = Get(db, name, true);
            bool ordered = cmd.GetValue("ordered", true).ToBoolean();
            int n = 0, i = 0;
            var errors = new BsonArray();
            foreach (var d in cmd["documents"].AsBsonArray)
            {
                try
                {
                    AddDocument(c, db + "." + name, (BsonDocument)d.DeepClone());
                    n++;
                }
                catch (MongoError e)
                {
                    errors.Add(WriteError(i, e));
                    if (ordered) break;
                }
                i++;
            }
            var reply = new BsonDocument("n", n);
            if (errors.Count > 0) reply["writeErrors"] = errors;
            return reply;
        }

        private BsonDocument Update(string db, BsonDocument cmd)
        {
            var name = cmd["update"].AsString;
            var c = Get(db, name, false);
            bool ordered = cmd.GetValue("ordered", true).ToBoolean();
            int n = 0, modified = 0, i = 0;
            var errors = new BsonArray();
            var upserted = new BsonArray();
            foreach (BsonDocument u in cmd["updates"].AsBsonArray)
            {
                try
                {
                    if (u["u"].IsBsonArray) throw new MongoError(9, "FailedToParse", "pipeline-style updates are not supported");
                    var update = u["u"].AsBsonDocument;
                    bool operators = update.ElementCount > 0 && update.GetElement(0).Name.StartsWith("$");
                    bool multi = u.GetValue("multi", false).ToBoolean();
                    if (multi && !operators) throw new MongoError(9, "FailedToParse", "multi update is not supported for replacement-style update");
                    var matched = Matching(c, u["q"]).Take(multi ? int.MaxValue : 1).ToList();
                    foreach (var doc in matched)
                    {
                        var changed = Apply(doc, update, operators, false);
                        n++;
                        if (changed.Equals(doc)) continue;
                        doc.Clear();
                        doc.AddRange(changed.Elements);
                        modified++;
                    }
                    if (matched.Count == 0 && u.GetValue("upsert", false).ToBoolean())
                    {
                        var doc = Apply(Query.Seed(u["q"].AsBsonDocument), update, operators, true);
                        c = Get(db, name, true);
                        AddDocument(c, db + "." + name, doc);
                        upserted.Add(new BsonDocument { { "index", i }, { "_id", doc["_id"] } });
                        n++;
                    }
                }
                catch (MongoError e)
                {
                    errors.Add(WriteError(i, e));
                    if (ordered) break;
                }
                i++;
            }
            var reply = new BsonDocument { { "n", n }, { "nModified", modified } };
            if (upserted.Count > 0) reply["upserted"] = upserted;
            if (errors.Count > 0) reply["writeErrors"] = errors;
            return reply;
        }

        // The document after an update or a replacement; _id may not change.
        private static BsonDocument Apply(BsonDocument doc, BsonDocument update, bool operators, bool inserting)
        {
            BsonDocument result;
            if (operators)
            {
                result = (BsonDocument)doc.DeepClone();
                Query.Update(result, update, inserting);
            }
            else
            {
                result = (BsonDocument)update.DeepClone();
                if (!result.Contains("_id") && doc.Contains("_id")) result["_id"] = doc["_id"];
            }
            if (doc.Contains("_id") && Query.Compare(doc["_id"], result.GetValue("_id", null)) != 0)
                throw new MongoError(66, "ImmutableField", "Performing an update on the path '_id' would modify the immutable field '_id'");
            IdFirst(result);
            return result;
        }

        private BsonDocument Delete(string db, BsonDocument cmd)
        {
            var c = Get(db, cmd["delete"].AsString, false);
            int n = 0;
            foreach (BsonDocument d in cmd["deletes"].AsBsonArray)
            {
                var doomed = Matching(c, d["q"]).Take(d.GetValue("limit", 0).ToInt32() == 1 ? 1 : int.MaxValue).ToList();
                var gone = new HashSet<BsonDocument>(doomed, ReferenceEqualityComparer.Instance);
                if (gone.Count > 0) c.Docs.RemoveAll(gone.Contains);
                n += doomed.Count;
            }
            return new BsonDocument("n", n);
        }

        private BsonDocument Find(string db, BsonDocument cmd)
        {
            var name = cmd["find"].AsString;
            var docs = Matching(Get(db, name, false), cmd.GetValue("filter", null));
            if (cmd.Contains("sort")) docs = Query.Sort(docs, cmd["sort"].AsBsonDocument);
            long skip = cmd.GetValue("skip", 0).ToInt64(), limit = cmd.GetValue("limit", 0).ToInt64();
            if (skip < 0) throw MongoError.BadValue("skip value must be non-negative");
            if (limit < 0) throw MongoError.BadValue("limit value must be non-negative");
            docs = docs.Skip((int)Math.Min(skip, int.MaxValue)).Take(limit == 0 ? int.MaxValue : (int)Math.Min(limit, int.MaxValue));
            var projection = cmd.GetValue("projection", null)?.AsBsonDocument;
            var list = docs.Select(d => projection == null ? (BsonDocument)d.DeepClone() : Query.Project(d, projection)).ToList();
            return CursorReply(db + "." + name, list, cmd.GetValue("batchSize", 101).ToInt32(), cmd.GetValue("singleBatch", false).ToBoolean());
        }

        private BsonDocument CursorReply(string ns, List<BsonDocument> docs, int batchSize, bool singleBatch)
        {
            long id = 0;
            if (docs.Count > batchSize && !singleBatch)
            {
                id = ++_nextCursor;
                _cursors[id] = new Cursor { Ns = ns, Docs = docs, Position = batchSize };
            }
            var batch = new BsonArray(docs.Take(batchSize));
            return new BsonDocument("cursor", new BsonDocument { { "firstBatch", batch }, { "id", id }, { "ns", ns } });
        }

        private BsonDocument GetMore(BsonDocument cmd)
        {
            long id = cmd["getMore"].ToInt64();
            if (!_cursors.TryGetValue(id, out var cursor)) throw new MongoError(43, "CursorNotFound", $"cursor id {id} not found");
            int size = cmd.GetValue("batchSize", int.MaxValue).ToInt32();
            if (size <= 0) size = int.MaxValue;
            var batch = new BsonArray(cursor.Docs.Skip(cursor.Position).Take(size));
            cursor.Position += batch.Count;
            if (cursor.Position >= cursor.Docs.Count)
            {
                _cursors.Remove(id);
                id = 0;
            }
            return new BsonDocument("cursor", new BsonDocument { { "nextBatch", batch }, { "id", id }, { "ns", cursor.Ns } });
        }

        private BsonDocument KillCursors(BsonDocument cmd)
        {
            var killed = new BsonArray();
            var notFound = new BsonArray();
            foreach (var id in cmd["cursors"].AsBsonArray) (_cursors.Remove(id.ToInt64()) ? killed : notFound).Add(id);
            return new BsonDocument { { "cursorsKilled", killed }, { "cursorsNotFound", notFound }, { "cursorsAlive", new BsonArray() }, { "cursorsUnknown", new BsonArray() } };
        }

        private BsonDocument Count(string db, BsonDocument cmd)
        {
            var docs = Matching(Get(db, cmd["count"].AsString, false), cmd.GetValue("query", null)).Skip(cmd.GetValue("skip", 0).ToInt32());
            int limit = Math.Abs(cmd.GetValue("limit", 0).ToInt32());
            return new BsonDocument("n", (limit > 0 ? docs.Take(limit) : docs).Count());
        }

        private BsonDocument Aggregate(string db, BsonDocument cmd)
        {
            if (!cmd["aggregate"].IsString) throw new MongoError(59, "CommandNotFound", "only collection aggregations are supported");
            var name = cmd["aggregate"].AsString;
            var c = Get(db, name, false);
            var source = c == null ? new List<BsonDocument>() : c.Docs.Select(d => (BsonDocument)d.DeepClone()).ToList();
            var result = Query.Aggregate(source, cmd["pipeline"].AsBsonArray).ToList();
            var options = cmd.GetValue("cursor", new BsonDocument()).AsBsonDocument;
            return CursorReply(db + "." + name, result, options.GetValue("batchSize", 101).ToInt32(), false);
        }

        private BsonDocument CreateIndexes(string db, BsonDocument cmd)
        {
            var name = cmd["createIndexes"].AsString;
            bool created = Get(db, name, false) == null;
            var c = Get(db, name, true);
            int before = c.Indexes.Count;
            foreach (BsonDocument spec in cmd["indexes"].AsBsonArray)
            {
                var key = spec["key"].AsBsonDocument;
                var indexName = spec.GetValue("name", null)?.AsString ?? string.Join("_", key.Select(k => k.Name + "_" + k.Value));
                var index = new BsonDocument { { "v", 2 }, { "key", key }, { "name", indexName } };
                foreach (var e in spec) if (e.Name != "key" && e.Name != "name" && e.Name != "v") index[e.Name] = e.Value;
                var same = c.Indexes.FirstOrDefault(x => x["name"] == indexName || x["key"].Equals(key));
                if (same == null) c.Indexes.Add(index);
                else if (!same["key"].Equals(key))
                    throw new MongoError(86, "IndexKeySpecsConflict", $"An existing index has the same name as the requested index. Requested index: {index}, existing index: {same}");
                else if (!same.Equals(index))
                    throw new MongoError(85, "IndexOptionsConflict", $"An equivalent index already exists with a different name or options. Requested index: {index}, existing index: {same}");
            }
            return new BsonDocument { { "createdCollectionAutomatically", created }, { "numIndexesBefore", before }, { "numIndexesAfter", c.Indexes.Count } };
        }

        private BsonDocument ListIndexes(string db, BsonDocument cmd)
        {
            var name = cmd["listIndexes"].AsString;
            var c = Get(db, name, false) ?? throw NamespaceNotFound(db + "." + name);
            return CursorReply(db + "." + name, c.Indexes.Select(i => (BsonDocument)i.DeepClone()).ToList(), 101, false);
        }

        private BsonDocument DropIndexes(string db, BsonDocument cmd)
        {
            var name = cmd["dropIndexes"].AsString;
            var c = Get(db, name, false) ?? throw NamespaceNotFound(db + "." + name);
            int was = c.Indexes.Count;
            var target = cmd["index"];
            if (target == "*") c.Indexes.RemoveAll(i => i["name"] != "_id_");
            else
            {
                foreach (var one in target.IsBsonArray ? target.AsBsonArray : new BsonArray { target })
                {
                    var index = c.Indexes.FirstOrDefault(i => one.IsString ? i["name"] == one : i["key"].Equals(one))
                        ?? throw new MongoError(27, "IndexNotFound", $"index not found with name [{one}]");
                    if (index["name"] == "_id_") throw new MongoError(72, "InvalidOptions", "cannot drop _id index");
                    c.Indexes.Remove(index);
                }
            }
            return new BsonDocument("nIndexesWas", was);
        }

        private BsonDocument ListCollections(string db, BsonDocument cmd)
        {
            bool nameOnly = cmd.GetValue("nameOnly", false).ToBoolean();
            var infos = (_databases.TryGetValue(db, out var collections) ? collections.Keys : Enumerable.Empty<string>())
                .Select(n => nameOnly
                    ? new BsonDocument { { "name", n }, { "type", "collection" } }
                    : new BsonDocument
                    {
                        { "name", n }, { "type", "collection" }, { "options", new BsonDocument() },
                        { "info", new BsonDocument("readOnly", false) },
                        { "idIndex", new BsonDocument { { "v", 2 }, { "key", new BsonDocument("_id", 1) }, { "name", "_id_" } } }
                    })
                .Where(i => Query.Matches(i, cmd.GetValue("filter", new BsonDocument()).AsBsonDocument)).ToList();
            return CursorReply(db + ".$cmd.listCollections", infos, 101, false);
        }

        private BsonDocument ListDatabases(BsonDocument cmd)
        {
            var list = _databases.Select(d => new BsonDocument
            {
                { "name", d.Key },
                { "sizeOnDisk", (long)d.Value.Values.Sum(c => c.Docs.Sum(x => x.ToBson().Length)) },
                { "empty", d.Value.Values.All(c => c.Docs.Count == 0) }
            }).Where(d => Query.Matches(d, cmd.GetValue("filter", new BsonDocument()).AsBsonDocument)).ToList();
            if (cmd.GetValue("nameOnly", false).ToBoolean()) list = list.Select(d => new BsonDocument("name", d["name"])).ToList();
            return new BsonDocument { { "databases", new BsonArray(list) }, { "totalSize", list.Sum(d => d.GetValue("sizeOnDisk", 0L).ToInt64()) } };
        }

        private BsonDocument Create(string db, BsonDocument cmd)
        {
            var name = cmd["create"].AsString;
            if (Get(db, name, false) != null) throw new MongoError(48, "NamespaceExists", $"Collection {db}.{name} already exists.");
            Get(db, name, true);
            return new BsonDocument();
        }

        private BsonDocument Drop(string db, BsonDocument cmd)
        {
            var name = cmd["drop"].AsString;
            var c = Get(db, name, false) ?? throw NamespaceNotFound(db + "." + name);
            _databases[db].Remove(name);
            if (_databases[db].Count == 0) _databases.Remove(db);
            return new BsonDocument { { "nIndexesWas", c.Indexes.Count }, { "ns", db + "." + name } };
        }

        // TTL indexes: documents whose indexed date is older than expireAfterSeconds are removed each minute.
        private void ExpireTtl()
        {
            lock (_sync)
            {
                var now = DateTime.UtcNow;
                foreach (var c in _databases.Values.SelectMany(d => d.Values))
                    foreach (var index in c.Indexes.Where(i => i.Contains("expireAfterSeconds") && i["key"].AsBsonDocument.ElementCount == 1))
                    {
                        var path = index["key"].AsBsonDocument.GetElement(0).Name;
                        var cutoff = now.AddSeconds(-index["expireAfterSeconds"].ToDouble());
                        c.Docs.RemoveAll(d => Query.Values(d, path)
                            .SelectMany(v => v is BsonArray a ? (IEnumerable<BsonValue>)a : new[] { v })
                            .Any(v => v != null && v.IsValidDateTime && v.ToUniversalTime() < cutoff));
                    }
            }
        }
    }
}
