/*
 * Holds a list of barcode strings with value equality: two messages match when their Code lists
 * hold equal strings in the same order, and the hash folds in each string in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVio.ServiceBus.Data.Model.Messages
{
    public class BarcodeMessage : ICanonicalModel
    {
        public List<string> Code { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == GetType() && Equals((BarcodeMessage)obj);
        }

        public bool Equals(BarcodeMessage other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // Both lists null counts as equal, but only one null does not.
            return Code == other.Code || Code != null && other.Code != null && Code.SequenceEqual(other.Code);
        }

        public override int GetHashCode()
        {
            var hash = 41;
            // For a single item "A" the hash is 41 * 59 plus the hash of "A". A null item adds
            // zero, and unchecked lets the product wrap.
            if (Code != null) foreach (var item in Code) hash = unchecked(hash * 59 + (item?.GetHashCode() ?? 0));
            return hash;
        }

        public static bool operator ==(BarcodeMessage left, BarcodeMessage right) => Equals(left, right);

        public static bool operator !=(BarcodeMessage left, BarcodeMessage right) => !Equals(left, right);

        public bool IsValid()
        {
            // Every message passes, whatever Code holds.
            return true;
        }
    }
}
