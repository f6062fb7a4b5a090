/*
 * Holds one OHLC price bar with its time and tick count. Serialization runs through protobuf: the
 * ProtoMember numbers define the wire format, and BuildingBar is registered as subtype 100. The
 * ISerializable members route binary serialization through the same protobuf serializer. Bars sort
 * by time, and IsEqualsData compares prices only.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using Model;
using ProtoBuf;
using GarsaVik.Model.Client.MarketData.CreatorBar;

namespace GarsaVik.Model.Client.MarketData
{
    /// <summary>
    /// Represents OHLC data container
    /// </summary>
    [ProtoContract]
    [Serializable]
    [DebuggerDisplay ("{Time} O:{Open} L:{Low} H:{High} C:{Close}")]
    [GarsaVik.Model.Metadata.Intellisense(true)]
    [ProtoInclude (100, typeof(BuildingBar))]
    public class Bar : IValueObject, IComparable<Bar>, ISerializable, FileLoaderFunctionType
    {
        #region  Constructors

        /// <summary>
        /// Parameters come in open, close, high, low order, not OHLC order, so callers must not
        /// pass them positionally as OHLC.
        /// </summary>
        public Bar(DateTime time, Double open, Double close, Double high, Double low, int tickCount)
        {
            Time = time;
            Open = open;
            Close = close;
            High = high;
            Low = low;
            TickCount = tickCount;
        }
               
        /// <summary>
        /// Serialization ctor (Required for ProtoBuffers serialization)
        /// </summary>
        protected Bar()
        {            
        }

        [SecuritySafeCritical]
        protected Bar(SerializationInfo info, StreamingContext context)
        {
            // Reads back what GetObjectData wrote, by merging the protobuf data in the
            // SerializationInfo into this new instance.
            ProtoBuf.Serializer.Merge(info, this);
        }

        #endregion

        #region Static fields
        /// <summary>
        /// All prices are NaN, so IsEmpty is true for this bar.
        /// </summary>
        private static readonly Bar EmptyBar = new Bar(DateTime.MinValue,
                                                       double.NaN, double.NaN, double.NaN, double.NaN, 0);
        #endregion

        #region Properties
        [ProtoMember(1)]
        public DateTime Time { get; set; }
        [ProtoMember(2)]
        public Double Open { get; protected set; }
        [ProtoMember(3)]
        public Double Low { get; protected set; }
        [ProtoMember(4)]
        public Double High { get; protected set; }
        [ProtoMember(5)]
        public Double Close { get; protected set; }
        [ProtoMember(6)]
        public Int32 TickCount { get; protected set; }
        /// <summary>
        /// Volume has no ProtoMember, so neither protobuf nor the ISerializable path keeps it.
        /// </summary>
        public Int32 Volume { get; set; }

        #endregion

        /// <summary>
        /// Method is used for lists sorting via Bar.Time
        /// </summary>
        public Int32 CompareTo(Bar other)
        {
            // A null other sorts before any bar. Otherwise only Time is compared, so bars with
            // equal times but different prices compare as 0.
            if (other == null)
                return 1;

            return Time.CompareTo(other.Time);
        }

        /// <summary>
        /// Метод сравнивает значения OHLC двух баров
        /// </summary>
        public Boolean IsEqualsData(Bar other)
        {
                // Time and TickCount are ignored. Double.CompareTo treats NaN as equal to NaN, so
                // two empty bars compare equal here, where == would not.
                return other != null && 
                       (Open.CompareTo(other.Open) == 0 && Close.CompareTo(other.Close) == 0 && Low.CompareTo(other.Low) == 0 &&
                        High.CompareTo(other.High) == 0);
            
        }

        public static Bar GetEmptyBar()
        {
            // Every call returns the same shared instance, not a new bar.
            return EmptyBar;
        }

        public Boolean IsEmpty
        {
            // The negated comparisons also catch NaN, so a bar is empty when Open or Close is
            // zero, negative or NaN. A fresh BuildingBar, with all prices zero, is empty until its
            // first tick.
            get { return !(Open > 0.0) || !(Close > 0.0); }
        }

        #region Objevt methods
        public override String ToString()
        {
            return String.Format("T: {0}, O: {1}, C: {2}, H: {3}, L: {4}, V: {5}",
                                   Time, Open, Close, High, Low, TickCount);
        }
        #endregion

        #region Реализации ISerializable

        [SecurityCritical]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Serializes the bar with protobuf into the SerializationInfo, for the protected
            // constructor above to merge back.
            ProtoBuf.Serializer.Serialize(info, this);
        }
        #endregion
    }
}
