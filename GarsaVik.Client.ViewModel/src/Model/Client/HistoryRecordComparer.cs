using System.Collections.Generic;

namespace Model.Client
{
    /// <summary>
    /// Compares records of the trade history: two positions (or parts of one) are the same record
    /// when they have the same id and part number.
    /// </summary>
    public sealed class HistoryRecordComparer : IEqualityComparer<IHistoryRecord>
    {
        public bool Equals(IHistoryRecord x, IHistoryRecord y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            return x.ID == y.ID && x.PartiallyNumber == y.PartiallyNumber;
        }

        public int GetHashCode(IHistoryRecord obj)
        {
            return obj.ID.GetHashCode();
        }
    }
}
