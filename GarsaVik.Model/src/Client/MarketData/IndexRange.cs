using System;
using GarsaVik.Model.Metadata;
using ProtoBuf;

namespace GarsaVik.Model.Client.MarketData
{
    /// <summary>
    /// Данные об индексах.
    /// При применении проверять IsEmpty
    /// </summary>
    [Serializable]
    [ProtoContract, Intellisense(true)]
    [System.Diagnostics.DebuggerStepThrough]
    [System.Diagnostics.DebuggerDisplay("{ToString()}")]
    public struct IndexRange
    {
        /// <summary>
        /// From greater than To marks an empty range.
        /// </summary>
        private static readonly IndexRange _empty = new IndexRange(0, -1);

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="from">Начало диапазона</param>
        /// <param name="to">Конец диапазона</param>
        public IndexRange(int @from, int to) : this()
        {
            From = @from;
            To = to;
        }

        /// <summary>
        /// Начало диапазона
        /// </summary>
        [ProtoMember(1)]
        public int From { get; private set; }

        /// <summary>
        /// Конец диапазона
        /// </summary>
        [ProtoMember(2)]
        public int To { get; private set; }

        /// <summary>
        /// Определяет пустой ли диапазон
        /// </summary>
        public bool IsEmpty
        {
            // Only From > To counts as empty. For example, FromIndex(0) holds index 0 and has Length 1.
            get { return From > To; }
        }

        /// <summary>
        /// Counts both ends. For example, 5..9 has a length of 5.
        /// </summary>
        public int Length
        {
            get { return !IsEmpty ? To - From + 1 : 0; }
        }

        /// <summary>
        /// Пустой диаппазон значений
        /// </summary>
        public static IndexRange Empty
        {
            get { return _empty; }
        }

        /// <summary>
        /// Определяет содержит ли текущий диапазон полностью упоминаемый
        /// </summary>
        /// <param name="other">Упоминаемый диапазон</param>
        /// <returns></returns>
        public bool IsIncludes(IndexRange other)
        {
            // An empty range neither contains nor is contained by any other range.
            if (IsEmpty || other.IsEmpty) return false;
            return From <= other.From && To >= other.To;
        }

        /// <summary>
        /// Определяет находится ли индекс в пределах диапазона
        /// </summary>
        /// <param name="index">Индекс</param>
        public bool IsIncludes(int index)
        {
            if (IsEmpty)
            {
                return false;
            }
            return From <= index && To >= index;
        }

        /// <summary>
        /// Smallest range covering both. An empty operand yields a copy of the other one.
        /// </summary>
        public IndexRange Expand(IndexRange other)
        {
            if (other.IsEmpty) return new IndexRange(From, To);
            return !IsEmpty ? new IndexRange(Math.Min(From, other.From), Math.Max(To, other.To)) : new IndexRange(other.From, other.To);
        }
        
        /// <summary>
        /// Widens each side by size. A negative size narrows the range, and an empty range stays
        /// empty.
        /// </summary>
        public IndexRange ExpandBorders(int size)
        {
            return IsEmpty ? Empty : new IndexRange(From - size, To + size);
        }


        public IndexRange Expand(int index)
        {
            return !IsEmpty ? new IndexRange(Math.Min(From, index), Math.Max(To, index)) : new IndexRange(index, index);
        }

        /// <summary>
        /// An empty operand returns the other range unchanged rather than an empty one. Disjoint
        /// ranges return Empty.
        /// </summary>
        public IndexRange Intersect(IndexRange range)
        {
            if (range.IsEmpty) return new IndexRange(From, To);
            if (IsEmpty) return new IndexRange(range.From, range.To);
            if (IsIncludes(range)) return range;
            var result = new IndexRange(Math.Max(From, range.From), Math.Min(To, range.To));
            return !result.IsEmpty ? result : Empty;
        }

        /// <summary>
        /// Returns -1 if either range is empty, and 0 if an end of range lies inside this range.
        /// Otherwise it is the smaller end-to-end gap. For example, 0..5 and 10..12 give
        /// min(|12-0|, |5-10|) = 5.
        /// </summary>
        public int GetDistance(IndexRange range)
        {
            if (range.IsEmpty || IsEmpty)
            {
                return -1;
            }
            if (IsIncludes(range.From) || IsIncludes(range.To))
            {
                return 0;
            }
            return Math.Min(Math.Abs(range.To - From), Math.Abs(To - range.From));
        }
        
        public static IndexRange FromIndex(int index)
        {
            return new IndexRange(index, index);
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", From, To);
        }
    }
}
