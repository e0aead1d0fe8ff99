// Stand-in MongoDB server: query filters, BSON ordering, update operators, projections and aggregation stages.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using MongoDB.Bson;

namespace MongoServer
{
    /// <summary>A command failure, answered as ok 0 with errmsg, code and codeName.</summary>
    public class MongoError : Exception
    {
        public int Code { get; }
        public string CodeName { get; }

        public MongoError(int code, string codeName, string message) : base(message)
        {
            Code = code;
            CodeName = codeName;
        }

        public static MongoError BadValue(string message) => new MongoError(2, "BadValue", message);
    }

    internal static class Query
    {
        private static readonly ConcurrentDictionary<string, Regex> Regexes = new ConcurrentDictionary<string, Regex>();

        // BSON comparison order; null stands for a missing field, which sorts with null.
        private static int Rank(BsonValue v)
        {
            switch (v?.BsonType ?? BsonType.Null)
            {
                case BsonType.MinKey: return 0;
                case BsonType.Null: case BsonType.Undefined: return 1;
                case BsonType.Int32: case BsonType.Int64: case BsonType.Double: case BsonType.Decimal128: return 2;
                case BsonType.String: case BsonType.Symbol: return 3;
                case BsonType.Document: return 4;
                case BsonType.Array: return 5;
                case BsonType.Binary: return 6;
                case BsonType.ObjectId: return 7;
                case BsonType.Boolean: return 8;
                case BsonType.DateTime: return 9;
                case BsonType.Timestamp: return 10;
                case BsonType.RegularExpression: return 11;
                case BsonType.MaxKey: return 13;
                default: return 12;
            }
        }

        public static int Compare(BsonValue a, BsonValue b)
        {
            int rank = Rank(a), c = rank.CompareTo(Rank(b));
            if (c != 0) return c;
            switch (rank)
            {
                case 2:
                    if (a.IsDecimal128 || b.IsDecimal128) return a.ToDecimal128().CompareTo(b.ToDecimal128());
                    if (a.IsDouble || b.IsDouble) return a.ToDouble().CompareTo(b.ToDouble());
                    return a.ToInt64().CompareTo(b.ToInt64());
                case 3: return string.CompareOrdinal(Text(a), Text(b));
                case 4:
                    {
                        BsonDocument x = a.AsBsonDocument, y = b.AsBsonDocument;
                        for (int i = 0; i < Math.Min(x.ElementCount, y.ElementCount); i++)
                        {
                            BsonElement ex = x.GetElement(i), ey = y.GetElement(i);
                            c = Rank(ex.Value).CompareTo(Rank(ey.Value));
                            if (c == 0) c = string.CompareOrdinal(ex.Name, ey.Name);
                            if (c == 0) c = Compare(ex.Value, ey.Value);
                            if (c != 0) return c;
                        }
                        return x.ElementCount.CompareTo(y.ElementCount);
                    }
                case 5:
                    {
                        BsonArray x = a.AsBsonArray, y = b.AsBsonArray;
                        for (int i = 0; i < Math.Min(x.Count, y.Count); i++)
                            if ((c = Compare(x[i], y[i])) != 0) return c;
                        return x.Count.CompareTo(y.Count);
                    }
                case 6:
                    {
                        BsonBinaryData x = a.AsBsonBinaryData, y = b.AsBsonBinaryData;
                        c = x.Bytes.Length.CompareTo(y.Bytes.Length);
                        if (c == 0) c = ((int)x.SubType).CompareTo((int)y.SubType);
                        return c != 0 ? c : x.Bytes.AsSpan().SequenceCompareTo(y.Bytes);
                    }
                case 7: return a.AsObjectId.CompareTo(b.AsObjectId);
                case 8: return a.AsBoolean.CompareTo(b.AsBoolean);
                case 9: return a.AsBsonDateTime.MillisecondsSinceEpoch.CompareTo(b.AsBsonDateTime.MillisecondsSinceEpoch);
                case 10: return ((ulong)a.AsBsonTimestamp.Value).CompareTo((ulong)b.AsBsonTimestamp.Value);
                case 11:
                    c = string.CompareOrdinal(a.AsBsonRegularExpression.Pattern, b.AsBsonRegularExpression.Pattern);
                    return c != 0 ? c : string.CompareOrdinal(a.AsBsonRegularExpression.Options, b.AsBsonRegularExpression.Options);
                default: return 0;
            }
        }

        private static string Text(BsonValue v) => v.IsString ? v.AsString : v.AsBsonSymbol.Name;

        private static bool IsOperatorDocument(BsonValue v) =>
            v is BsonDocument d && d.ElementCount > 0 && d.GetElement(0).Name.StartsWith("$");

        // The values a dotted path reaches; arrays on the way are walked, and null stands for missing.
        public static List<BsonValue> Values(BsonValue root, string path)
        {
            var found = new List<BsonValue>();
            Walk(root, path.Split('.'), 0, found);
            return found;
        }

        private static void Walk(BsonValue current, string[] parts, int i, List<BsonValue> found)
        {
            if (i == parts.Length) found.Add(current);
            else if (current is BsonDocument d) Walk(d.GetValue(parts[i], null), parts, i + 1, found);
            else if (current is BsonArray a)
            {
                int before = found.Count;
                if (int.TryParse(parts[i], out int k)) { if (k < a.Count) Walk(a[k], parts, i + 1, found); }
                else foreach (var e in a) if (e is BsonDocument) Walk(e, parts, i, found);
                if (found.Count == before) found.Add(null);
            }
            else found.Add(null);
        }

        public static bool Matches(BsonDocument doc, BsonDocument filter)
        {
            foreach (var e in filter)
            {
                switch (e.Name)
                {
                    case "$and": if (!e.Value.AsBsonArray.All(f => Matches(doc, f.AsBsonDocument))) return false; break;
                    case "$or": if (!e.Value.AsBsonArray.Any(f => Matches(doc, f.AsBsonDocument))) return false; break;
                    case "$nor": if (e.Value.AsBsonArray.Any(f => Matches(doc, f.AsBsonDocument))) return false; break;
                    case "$comment": break;
                    default:
                        if (e.Name.StartsWith("$")) throw MongoError.BadValue("unknown top level operator: " + e.Name);
                        if (!MatchValues(Values(doc, e.Name), e.Value)) return false;
                        break;
                }
            }
            return true;
        }

        // A test holds for a field when it holds for one of its values or one element of an array value.
        private static bool Any(List<BsonValue> values, Func<BsonValue, bool> test) =>
            values.Any(v => test(v) || (v is BsonArray a && a.Any(test)));

        private static Func<BsonValue, bool> EqualTo(BsonValue target)
        {
            if (target is BsonRegularExpression r)
                return v => v != null && (v.IsString ? ToRegex(r).IsMatch(v.AsString) : v.Equals(r));
            return v => Compare(v, target) == 0;
        }

        private static bool Ranged(BsonValue v, BsonValue target, Func<int, bool> test) =>
            Rank(v) == Rank(target) && test(Compare(v, target));

        private static bool MatchValues(List<BsonValue> values, BsonValue condition)
        {
            if (!IsOperatorDocument(condition)) return Any(values, EqualTo(condition));
            var ops = condition.AsBsonDocument;
            foreach (var op in ops)
            {
                var arg = op.Value;
                bool ok;
                switch (op.Name)
                {
                    case "$eq": ok = Any(values, EqualTo(arg)); break;
                    case "$ne": ok = !Any(values, EqualTo(arg)); break;
                    case "$gt": ok = Any(values, v => Ranged(v, arg, c => c > 0)); break;
                    case "$gte": ok = Any(values, v => Ranged(v, arg, c => c >= 0)); break;
                    case "$lt": ok = Any(values, v => Ranged(v, arg, c => c < 0)); break;
                    case "$lte": ok = Any(values, v => Ranged(v, arg, c => c <= 0)); break;
                    case "$in": ok = arg.AsBsonArray.Any(t => Any(values, EqualTo(t))); break;
                    case "$nin": ok = !arg.AsBsonArray.Any(t => Any(values, EqualTo(t))); break;
                    case "$all": ok = arg.AsBsonArray.All(t => Any(values, EqualTo(t))); break;
                    case "$exists": ok = values.Any(v => v != null) == arg.ToBoolean(); break;
                    case "$size": ok = values.Any(v => v is BsonArray a && a.Count == arg.ToInt32()); break;
                    case "$not": ok = !MatchValues(values, arg); break;
                    case "$options": ok = true; break;
                    case "$regex":
                        {
                            var options = ops.GetValue("$options", null)?.AsString;
                            var r = arg is BsonRegularExpression given
                                ? new BsonRegularExpression(given.Pattern, options ?? given.Options)
                                : new BsonRegularExpression(arg.AsString, options ?? "");
                            ok = Any(values, EqualTo(r));
                            break;
                        }
                    case "$elemMatch":
                        {
                            // Operators test each element itself; a query document tests each element document.
                            var first = arg.AsBsonDocument.ElementCount > 0 ? arg.AsBsonDocument.GetElement(0).Name : "";
                            bool onValue = first.StartsWith("$") && first != "$and" && first != "$or" && first != "$nor";
                            ok = values.Any(v => v is BsonArray a && a.Any(e => onValue
                                ? MatchValues(new List<BsonValue> { e }, arg)
                                : e is BsonDocument ed && Matches(ed, arg.AsBsonDocument)));
                            break;
                        }
                    default: throw MongoError.BadValue("unknown operator: " + op.Name);
                }
                if (!ok) return false;
            }
            return true;
        }

        private static Regex ToRegex(BsonRegularExpression r) =>
            Regexes.GetOrAdd(r.Options + "/" + r.Pattern, _ =>
            {
                var options = RegexOptions.None;
                foreach (char o in r.Options)
                {
                    if (o == 'i') options |= RegexOptions.IgnoreCase;
                    else if (o == 'm') options |= RegexOptions.Multiline;
                    else if (o == 's') options |= RegexOptions.Singleline;
                    else if (o == 'x') options |= RegexOptions.IgnorePatternWhitespace;
                }
                return new Regex(r.Pattern, options);
            });

        // Stable sort; an array field sorts by its least element ascending and its greatest descending.
        public static IEnumerable<BsonDocument> Sort(IEnumerable<BsonDocument> docs, BsonDocument spec) =>
            docs.OrderBy(d => d, Comparer<BsonDocument>.Create((x, y) =>
            {
                foreach (var e in spec)
                {
                    int direction = e.Value.IsNumeric && e.Value.ToDouble() < 0 ? -1 : 1;
                    int c = Compare(SortKey(x, e.Name, direction), SortKey(y, e.Name, direction)) * direction;
                    if (c != 0) return c;
                }
                return 0;
            }));

        private static BsonValue SortKey(BsonDocument doc, string path, int direction)
        {
            var keys = Values(doc, path).SelectMany(v => v is BsonArray a && a.Count > 0 ? (IEnumerable<BsonValue>)a : new[] { v }).ToList();
            return keys.Aggregate((a, b) => Compare(a, b) * direction <= 0 ? a : b);
        }

        private static bool IsFalse(BsonValue v) => v.IsBoolean ? !v.AsBoolean : v.IsNumeric && v.ToDouble() == 0;

        private static bool IsTrue(BsonValue v) => v.IsBoolean ? v.AsBoolean : v.IsNumeric && v.ToDouble() != 0;

        // Find projections and $project: inclusion (with _id unless excluded), exclusion, or computed fields.
        public static BsonDocument Project(BsonDocument doc, BsonDocument spec)
        {
            if (spec.ElementCount == 0) return (BsonDocument)doc.DeepClone();
            var idSpec = spec.GetValue("_id", null);
            var fields = spec.Where(e => e.Name != "_id").ToList();
            if (fields.Count > 0 ? fields.All(e => IsFalse(e.Value)) : IsFalse(idSpec))
            {
                var kept = (BsonDocument)doc.DeepClone();
                foreach (var e in spec) if (IsFalse(e.Value)) Unset(kept, e.Name);
                return kept;
            }
            var result = new BsonDocument();
            if (idSpec == null && doc.Contains("_id")) result["_id"] = doc["_id"].DeepClone();
            foreach (var e in spec)
            {
                if (IsFalse(e.Value)) continue;
                var v = IsTrue(e.Value) ? Get(doc, e.Name) : Eval(doc, e.Value);
                if (v != null) Set(result, e.Name, v.DeepClone());
            }
            return result;
        }

        // Aggregation expressions: field paths, $$ROOT, $literal, documents, arrays and constants.
        private static BsonValue Eval(BsonDocument doc, BsonValue expr)
        {
            if (expr.IsString && expr.AsString.StartsWith("$"))
            {
                var s = expr.AsString;
                if (s == "$$ROOT" || s == "$$CURRENT") return doc;
                if (s.StartsWith("$$")) throw new MongoError(17276, "Location17276", "Use of undefined variable: " + s.Substring(2));
                return Get(doc, s.Substring(1));
            }
            if (expr is BsonArray a) return new BsonArray(a.Select(x => Eval(doc, x) ?? BsonNull.Value));
            if (expr is BsonDocument d)
            {
                if (d.ElementCount == 1 && d.GetElement(0).Name == "$literal") return d[0];
                if (IsOperatorDocument(d)) throw new MongoError(168, "InvalidPipelineOperator", $"Unrecognized expression '{d.GetElement(0).Name}'");
                var result = new BsonDocument();
                foreach (var e in d)
                {
                    var v = Eval(doc, e.Value);
                    if (v != null) result[e.Name] = v;
                }
                return result;
            }
            return expr;
        }

        // The value at a dotted path, or null when missing; arrays give the array of their elements' values.
        public static BsonValue Get(BsonValue current, string path)
        {
            foreach (var p in path.Split('.'))
            {
                if (current is BsonDocument d) current = d.GetValue(p, null);
                else if (current is BsonArray a) current = new BsonArray(a.OfType<BsonDocument>().Select(x => x.GetValue(p, null)).Where(x => x != null));
                else return null;
            }
            return current;
        }

        public static void Set(BsonDocument doc, string path, BsonValue value)
        {
            var parts = path.Split('.');
            BsonValue current = doc;
            for (int i = 0; i < parts.Length; i++)
            {
                bool last = i == parts.Length - 1;
                if (current is BsonDocument d)
                {
                    if (last) { d[parts[i]] = value; return; }
                    var next = d.GetValue(parts[i], null);
                    if (next == null) d[parts[i]] = next = new BsonDocument();
                    current = next;
                }
                else if (current is BsonArray a && int.TryParse(parts[i], out int k))
                {
                    while (a.Count <= k) a.Add(BsonNull.Value);
                    if (last) { a[k] = value; return; }
                    current = a[k];
                }
                else throw new MongoError(28, "PathNotViable", $"Cannot create field '{parts[i]}' in element {{{parts[i - 1]}: {current}}}");
            }
        }

        public static void Unset(BsonDocument doc, string path)
        {
            int dot = path.LastIndexOf('.');
            var parent = dot < 0 ? doc : Get(doc, path.Substring(0, dot));
            var name = path.Substring(dot + 1);
            if (parent is BsonDocument d) d.Remove(name);
            else if (parent is BsonArray a && int.TryParse(name, out int k) && k < a.Count) a[k] = BsonNull.Value;
        }

        // $set, $unset, $inc and $setOnInsert (only when the update inserts).
        public static void Update(BsonDocument doc, BsonDocument update, bool inserting)
        {
            foreach (var op in update)
            {
                if (op.Name != "$set" && op.Name != "$unset" && op.Name != "$inc" && op.Name != "$setOnInsert")
                    throw new MongoError(9, "FailedToParse", $"Unknown modifier: {op.Name}. Expected a valid update modifier or pipeline-style update specified as an array");
                foreach (var f in op.Value.AsBsonDocument)
                {
                    if (op.Name == "$set" || (op.Name == "$setOnInsert" && inserting)) Set(doc, f.Name, f.Value.DeepClone());
                    else if (op.Name == "$unset") Unset(doc, f.Name);
                    else if (op.Name == "$inc")
                    {
                        var current = Get(doc, f.Name);
                        if (!f.Value.IsNumeric)
                            throw new MongoError(14, "TypeMismatch", $"Cannot increment with non-numeric argument: {{{f.Name}: {f.Value}}}");
                        if (current != null && !current.IsNumeric)
                            throw new MongoError(14, "TypeMismatch", $"Cannot apply $inc to a value of non-numeric type. {{_id: {doc.GetValue("_id", BsonNull.Value)}}} has the field '{f.Name}' of non-numeric type {current.BsonType}");
                        Set(doc, f.Name, current == null ? f.Value : Add(current, f.Value));
                    }
                }
            }
        }

        private static BsonValue Add(BsonValue a, BsonValue b)
        {
            if (a.IsDecimal128 || b.IsDecimal128) return new BsonDecimal128(a.ToDecimal() + b.ToDecimal());
            if (a.IsDouble || b.IsDouble) return a.ToDouble() + b.ToDouble();
            long sum = a.ToInt64() + b.ToInt64();
            return a.IsInt32 && b.IsInt32 && sum >= int.MinValue && sum <= int.MaxValue ? (BsonValue)(int)sum : sum;
        }

        // The document an upsert starts from: the equality fields of its query.
        public static BsonDocument Seed(BsonDocument query)
        {
            var seed = new BsonDocument();
            foreach (var e in query)
            {
                if (e.Name == "$and")
                {
                    foreach (var part in e.Value.AsBsonArray)
                        foreach (var f in Seed(part.AsBsonDocument)) Set(seed, f.Name, f.Value);
                }
                else if (!e.Name.StartsWith("$"))
                {
                    if (!IsOperatorDocument(e.Value)) { if (!e.Value.IsBsonRegularExpression) Set(seed, e.Name, e.Value.DeepClone()); }
                    else if (e.Value.AsBsonDocument.Contains("$eq")) Set(seed, e.Name, e.Value["$eq"].DeepClone());
                }
            }
            return seed;
        }

        public static IEnumerable<BsonDocument> Aggregate(IEnumerable<BsonDocument> docs, BsonArray pipeline)
        {
            foreach (var stage in pipeline)
            {
                var s = stage.AsBsonDocument.GetElement(0);
                var arg = s.Value;
                switch (s.Name)
                {
                    case "$match": docs = docs.Where(d => Matches(d, arg.AsBsonDocument)); break;
                    case "$sort": docs = Sort(docs, arg.AsBsonDocument); break;
                    case "$skip": docs = docs.Skip((int)arg.ToInt64()); break;
                    case "$limit": docs = docs.Take((int)arg.ToInt64()); break;
                    case "$project": docs = docs.Select(d => Project(d, arg.AsBsonDocument)); break;
                    case "$group": docs = Group(docs, arg.AsBsonDocument); break;
                    case "$count":
                        {
                            int n = docs.Count();
                            docs = n == 0 ? new List<BsonDocument>() : new List<BsonDocument> { new BsonDocument(arg.AsString, n) };
                            break;
                        }
                    default: throw new MongoError(40324, "Location40324", $"Unrecognized pipeline stage name: '{s.Name}'");
                }
            }
            return docs;
        }

        private static List<BsonDocument> Group(IEnumerable<BsonDocument> docs, BsonDocument spec)
        {
            var index = new Dictionary<string, int>();
            var groups = new List<(BsonValue Key, List<BsonDocument> Docs)>();
            foreach (var d in docs)
            {
                var key = Eval(d, spec["_id"]) ?? BsonNull.Value;
                var text = Convert.ToBase64String(new BsonDocument("k", key).ToBson());
                if (!index.TryGetValue(text, out int i))
                {
                    index[text] = i = groups.Count;
                    groups.Add((key, new List<BsonDocument>()));
                }
                groups[i].Docs.Add(d);
            }
            return groups.Select(g =>
            {
                var result = new BsonDocument("_id", g.Key);
                foreach (var f in spec)
                {
                    if (f.Name == "_id") continue;
                    var acc = f.Value.AsBsonDocument.GetElement(0);
                    result[f.Name] = Accumulate(acc.Name, g.Docs.Select(d => Eval(d, acc.Value)).ToList());
                }
                return result;
            }).ToList();
        }

        private static BsonValue Accumulate(string op, List<BsonValue> values)
        {
            var numbers = values.Where(v => v != null && v.IsNumeric).ToList();
            var present = values.Where(v => v != null && !v.IsBsonNull).ToList();
            switch (op)
            {
                case "$sum":
                    if (numbers.Any(v => v.IsDouble || v.IsDecimal128)) return numbers.Sum(v => v.ToDouble());
                    long sum = numbers.Sum(v => v.ToInt64());
                    return numbers.All(v => v.IsInt32) && sum >= int.MinValue && sum <= int.MaxValue ? (BsonValue)(int)sum : sum;
                case "$avg": return numbers.Count == 0 ? BsonNull.Value : (BsonValue)numbers.Average(v => v.ToDouble());
                case "$min": return present.Count == 0 ? BsonNull.Value : present.Aggregate((a, b) => Compare(a, b) <= 0 ? a : b);
                case "$max": return present.Count == 0 ? BsonNull.Value : present.Aggregate((a, b) => Compare(a, b) >= 0 ? a : b);
                case "$first": return values.FirstOrDefault() ?? BsonNull.Value;
                case "$last": return values.LastOrDefault() ?? BsonNull.Value;
                case "$push": return new BsonArray(values.Where(v => v != null));
                default: throw new MongoError(15952, "Location15952", $"unknown group operator '{op}'");
            }
        }
    }
}
