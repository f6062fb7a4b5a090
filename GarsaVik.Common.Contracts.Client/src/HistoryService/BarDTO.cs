/*
 * Represents one price bar of an instrument, holding open, close, high and low prices, volume and
 * tick count for a run of PeriodsCount consecutive periods starting at StartTime. The period is
 * stored as the integer BarTypeInt, which is what the data contract carries. It is read back
 * through BarPeriod, and EndTime is derived from it. RoundDateTime aligns a time to a bar
 * boundary, and equality and hashing cover every stored member.
 */
namespace GarsaVik.Common.Contracts.Client.HistoryService
{
    using System;
    using System.Diagnostics;
    using System.Runtime.Serialization;
    using GarsaVik.Common.Infrastructure.Interfaces.History;

    [Serializable]
    [DebuggerDisplay("Instrument:'{InstrumentID}', StartTime:'{StartTime}', BarPeriod:'{BarPeriod}'")]
    [DataContract]
    public class BarDTO
    {
        #region Constructors

        /// <summary>
        /// Sets PeriodsCount to the same default of one used by the public constructor, which is
        /// also the value IsEmpty expects.
        /// </summary>
        private BarDTO()
        {
            PeriodsCount = 1;
        }

        public BarDTO(
            Guid instrumentID,
            BarPeriod barType,
            DateTime startDate,
            double openPrice,
            double closePrice,
            double maxPrice,
            double minPrice,
            double volume,
            int ticksCount,
            int periodCount = 1)
        {
            // Start times must carry DateTimeKind.Unspecified, so a UTC or Local value throws
            // ArgumentException; a periodCount below one throws ArgumentOutOfRangeException before
            // any member is set.
            if (startDate.Kind != DateTimeKind.Unspecified)
                throw new ArgumentException("Date time must be unspecified!");
            if (periodCount < 1)
                throw new ArgumentOutOfRangeException("periodCount");

            InstrumentID = instrumentID;
            // The enum is kept as its integer value, which is the form that gets serialized.
            BarTypeInt = (int)barType;
            StartTime = startDate;
            OpenPrice = openPrice;
            ClosePrice = closePrice;
            MaxPrice = maxPrice;
            MinPrice = minPrice;
            Volume = volume;
            TicksCount = ticksCount;
            PeriodsCount = periodCount;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// ID инструмента.
        /// </summary>
        [DataMember]
        public Guid InstrumentID { get; private set; }

        public BarPeriod BarPeriod
        {
            get
            {
                return (BarPeriod)BarTypeInt;
            }
        }

        [DataMember]
        public int PeriodsCount { get; private set; }

        /// <summary>
        /// Начало периода.
        /// </summary>
        [DataMember]
        public DateTime StartTime { get; private set; }

        /// <summary>
        /// Окончание периода.
        /// </summary>
        public DateTime EndTime
        {
            get
            {
                // The end time is the start plus PeriodsCount units: a Minute bar starting at
                // 10:00 with PeriodsCount 5 ends at 10:05, and an Hour bar starting at 10:00 with
                // PeriodsCount 2 ends at 12:00; any other period throws InvalidOperationException.
                switch (BarPeriod)
                {
                    case BarPeriod.Minute: return StartTime.AddMinutes(PeriodsCount);
                    case BarPeriod.Hour: return StartTime.AddHours(PeriodsCount);
                    default: throw new InvalidOperationException("Wrong bar type");
                }
            }
        }

        /// <summary>
        /// Цена открытия.
        /// </summary>
        [DataMember]
        public double OpenPrice { get; private set; }

        /// <summary>
        /// Цена закрытия.
        /// </summary>
        [DataMember]
        public double ClosePrice { get; private set; }

        /// <summary>
        /// Максимальная цена.
        /// </summary>
        [DataMember]
        public double MaxPrice { get; private set; }

        /// <summary>
        /// Минимальная цена.
        /// </summary>
        [DataMember]
        public double MinPrice { get; private set; }

        /// <summary>
        /// Объем торгов.
        /// </summary>
        [DataMember]
        public double Volume { get; private set; }

        /// <summary>
        /// Количество <see cref="Tick" /> в интервале.
        /// </summary>
        [DataMember]
        public int TicksCount { get; private set; }

        #endregion Properties

        /// <summary>
        /// PeriodsCount does not appear in this text.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Bar: Instrument:'{0}', StartTime:'{1}', BarType:'{2}', OpenPrice:{3}, ClosePrice:{4}, MaxPrice:{5}, MinPrice:{6}, Volume:{7}, TicksCount:{8}",
                InstrumentID,
                StartTime,
                BarPeriod,
                OpenPrice,
                ClosePrice,
                MaxPrice,
                MinPrice,
                Volume,
                TicksCount);
        }

        #region Comparision and Equality

        /// <summary>
        /// Unlike the other members, this one has a public setter; it holds the BarPeriod cast to
        /// int and is used by both equality and hashing.
        /// </summary>
        [DataMember]
        public int BarTypeInt { get; set; }

        public static DateTime RoundDateTime(DateTime time, BarPeriod barType)
        {
            // Truncation starts from midnight of the given day and adds back the whole hour, plus
            // the minute for Minute: 14:37:52 becomes 14:00:00 for Hour and 14:37:00 for Minute,
            // while any other period returns 00:00:00.
            var t = time.Date;

            switch (barType)
            {
                case BarPeriod.Hour:
                    t = t.AddHours(time.Hour);
                    break;

                case BarPeriod.Minute:
                    t = t.AddHours(time.Hour);
                    t = t.AddMinutes(time.Minute);
                    break;
            }

            return t;
        }

        public bool IsEmpty()
        {
            // A bar counts as empty only when all prices, volume and tick count are zero and
            // PeriodsCount is exactly one; the same zeros with PeriodsCount 3 do not make an empty
            // bar.
            return
                OpenPrice == 0 &&
                ClosePrice == 0 &&
                MaxPrice == 0 &&
                MinPrice == 0 &&
                Volume == 0 &&
                TicksCount == 0 &&
                PeriodsCount == 1;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Because of the exact type check, an instance of a derived type never equals a
            // BarDTO.
            if (obj.GetType() != typeof(BarDTO)) return false;
            return Equals((BarDTO)obj);
        }

        public bool Equals(BarDTO other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Doubles are compared with Equals rather than ==, so two NaN prices count as equal;
            // DateTime.Equals compares ticks and ignores Kind.
            return other.InstrumentID.Equals(InstrumentID)
                   && other.PeriodsCount == PeriodsCount
                && other.StartTime.Equals(StartTime)
                && other.OpenPrice.Equals(OpenPrice)
                && other.ClosePrice.Equals(ClosePrice)
                && other.MaxPrice.Equals(MaxPrice)
                && other.MinPrice.Equals(MinPrice)
                && other.Volume.Equals(Volume)
                && other.TicksCount == TicksCount
                   && other.BarTypeInt == BarTypeInt;
        }

        public override int GetHashCode()
        {
            // Hashes the same members that Equals compares, multiplying by 397 and XOR-ing in the
            // next value at each step; in an unchecked context the multiplications wrap on
            // overflow.
            int result = InstrumentID.GetHashCode();
            result = (result * 397) ^ PeriodsCount;
            result = (result * 397) ^ StartTime.GetHashCode();
            result = (result * 397) ^ OpenPrice.GetHashCode();
            result = (result * 397) ^ ClosePrice.GetHashCode();
            result = (result * 397) ^ MaxPrice.GetHashCode();
            result = (result * 397) ^ MinPrice.GetHashCode();
            result = (result * 397) ^ Volume.GetHashCode();
            result = (result * 397) ^ TicksCount;
            result = (result * 397) ^ BarTypeInt;
            return result;
        }

        #endregion Comparision and Equality
    }
}
