using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GarsaVik.Model.Client.MarketData {
    /// <summary>
    /// Representation of some dates interval
    /// </summary>
    [Serializable]
    [Metadata.Intellisense(true)]
    public struct Period : global::Model.IValueObject, IXmlSerializable {
        /// <summary>
        /// Core constructor
        /// </summary>
        /// <param name="type"></param>
        /// <param name="count"></param>
        public Period(PeriodType type, int count)
            : this() {
            if (count <= 0) {
                throw new ArgumentException("Period count should be at least 1");
            }
            Type = type;
            Count = count;
        }
        /// <summary>
        /// Single unit period constructor
        /// </summary>
        /// <param name="type"></param>
        public Period(PeriodType type)
            : this(type, 1) {
        }

        // predefined periods
        /// <summary>
        /// 1 minute period
        /// </summary>
        public static readonly Period M1 = new Period(PeriodType.Minute, 1);
        /// <summary>
        /// 1 hour period
        /// </summary>
        public static readonly Period H1 = new Period(PeriodType.Hour, 1);

        /// <summary>
        /// First date bars are aligned to.
        /// </summary>
        public static readonly DateTime BaseTime = DateTime.SpecifyKind(new DateTime(2001, 1, 1), DateTimeKind.Utc);

        /// <summary>
        /// Used only to step weeks in NextValue.
        /// </summary>
        private static readonly System.Globalization.GregorianCalendar Calendar = new System.Globalization.GregorianCalendar(GregorianCalendarTypes.Localized);

        /// <summary>
        /// Kind of period
        /// </summary>
        public PeriodType Type { get; private set; }
        /// <summary>
        /// Number of those periods
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// Get time of next bar
        /// </summary>
        /// <param name="date">bar time</param>
        /// <returns></returns>
        public DateTime NextTime(DateTime date) {
            return NextValue(date, 1);
        }

        /// <summary>
        /// Get time of previous bar
        /// </summary>
        /// <param name="date">bar time</param>
        /// <returns></returns>
        public DateTime PreviousTime(DateTime date) {
            return NextValue(date, -1);
        }

        private DateTime NextValue(DateTime date, int direction) {
            int countFixed = Count * direction;
            switch (Type) {
                case PeriodType.Minute:
                    return date.AddMinutes(countFixed);
                case PeriodType.Hour:
                    return date.AddHours(countFixed);
                case PeriodType.Day:
                    return date.AddDays(countFixed);
                case PeriodType.Week:
                    // Re-applies date's Kind to the calendar result.
                    return DateTime.SpecifyKind(Calendar.AddWeeks(date, countFixed), date.Kind);
                case PeriodType.Month:
                    // AddMonths clamps to the month's last day, so Jan 31 plus one month gives Feb
                    // 28 or 29.
                    return date.AddMonths(countFixed);
                default:
                    throw new InvalidOperationException("Unknown period");
            }
        }

        /// <summary>
        /// Round time to bar beginning
        /// </summary>
        /// <param name="from">actual time</param>
        /// <returns></returns>
        public DateTime BarTime(DateTime from) {
            DateTimeKind kind = from.Kind;
            // DateTime subtraction ignores Kind, so a Local or Unspecified time is measured from
            // BaseTime as if it were UTC. Each result is then tagged with the Kind of from.
            TimeSpan diff = from - BaseTime;
            switch (Type) {
                case PeriodType.Minute: {
                        double count = diff.TotalMinutes;
                        // The cast truncates toward zero. Example for M5: 2001-01-01 00:07 gives
                        // diff 7 min, n = 1 and bar 00:05.
                        int n = (int)(count / Count);
                        return DateTime.SpecifyKind(BaseTime + new TimeSpan(0, n * Count, 0), kind);
                    }
                case PeriodType.Hour: {
                        double count = diff.TotalHours;
                        int n = (int)(count / Count);
                        return DateTime.SpecifyKind(BaseTime + new TimeSpan(n * Count, 0, 0), kind);
                    }
                case PeriodType.Day: {
                        double count = diff.TotalDays;
                        int n = (int)count / Count;
                        return DateTime.SpecifyKind(BaseTime + new TimeSpan(n * Count, 0, 0, 0), kind);
                    }
                case PeriodType.Week: {
                        // Week bars are whole multiples of 7 days from BaseTime, so every bar
                        // starts on BaseTime's weekday.
                        double count = diff.TotalDays / 7;
                        int n = (int)count / Count;
                        return DateTime.SpecifyKind(BaseTime + new TimeSpan(7 * n * Count, 0, 0, 0), kind);
                    }
                case PeriodType.Month:
                    // Takes the first day of from's month and drops the time of day. Neither
                    // BaseTime nor Count is used.
                    return DateTime.SpecifyKind(new DateTime(from.Year, from.Month, 1), kind);
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// number of minutes in the period
        /// </summary>
        /// <returns>number of minutes</returns>
        public int ToMinutes() {
            int count;
            switch (Type) {
                case PeriodType.Minute:
                    count = 1;
                    break;
                case PeriodType.Hour:
                    count = 60;
                    break;
                case PeriodType.Day:
                    count = 1440;
                    break;
                case PeriodType.Week:
                    count = 10080;
                    break;
                case PeriodType.Month:
                    // A month is counted as 30 days. The product is an int, so a large Count can
                    // overflow (MN50000 exceeds int.MaxValue).
                    count = 43200;
                    break;
                default:
                    count = 0;
                    break;
            }

            return count * Count;
        }

        /// <summary>
        /// Comparison operator
        /// </summary>
        public static bool operator ==(Period x, Period y) {
            return x.Count == y.Count && x.Type == y.Type;
        }

        /// <summary>
        /// Comparison operator
        /// </summary>
        public static bool operator !=(Period x, Period y) {
            return !(x == y);
        }

        /// <summary>
        /// Check if current period equals to passed one
        /// </summary>
        /// <param name="other">period to compare with</param>
        /// <returns>true if equal</returns>
        public bool Equals(Period other) {
            return this == other;
        }

        /// <summary>
        /// Check if current period equals to passed object
        /// </summary>
        /// <param name="other">object to compare with</param>
        /// <returns>true if equal</returns>
        public override bool Equals(object other) {
            // A null or boxed non-Period object gives false.
            if (!(other is Period)) {
                return false;
            }
            return Equals((Period)other);
        }


        /// <summary>
        /// Object hash implementation
        /// </summary>
        /// <returns>object hash code</returns>
        public override int GetHashCode() {
            unchecked {
                // The unchecked block keeps the multiply from throwing in a checked build.
                return ((int)Type * 397) ^ Count;
            }
        }


        /// <summary>
        /// Try to parse a period from a string
        /// </summary>
        /// <param name="str">string to parse</param>
        /// <param name="period">parsed period</param>
        /// <returns>true if parse was successful</returns>
        public static bool TryParse(string str, out Period period) {
            // The pattern is not anchored, so the first run of these letters anywhere in str is
            // used: "xH4y" parses as H4. The letter run is greedy, so "MN5" yields type "MN",
            // while "MM5" yields "MM" and fails. A null str makes Regex throw.
            Regex r = new Regex(@"(?<type>[mhdwn]+)(?<count>\d*)", RegexOptions.IgnoreCase);
            if (!r.IsMatch(str)) {
                // On failure period is the default value with Count 0, a state the constructor
                // never allows.
                period = new Period();
                return false;
            }

            var match = r.Match(str);
            var type = ParseFromString(match.Groups["type"].Value);
            if (type == null) {
                period = new Period();
                return false;
            }

            int cnt = 1;
            if (!string.IsNullOrEmpty(match.Groups["count"].Value)) {
                // A digit run too large for int fails TryParse and leaves cnt at 0, which the
                // check below rejects.
                int.TryParse(match.Groups["count"].Value, out cnt);
            }
            if (cnt <= 0) {
                period = new Period();
                return false;
            }
            period = new Period(type.Value, cnt);
            return true;
        }

        /// <summary>
        /// Try to parse a period from a string
        /// </summary>
        /// <param name="str">string to parse</param>
        /// <returns>parsed period</returns>
        /// <exception cref="FormatException">if format was invalid</exception>
        public static Period Parse(string str) {
            Period period;
            if (!TryParse(str, out period)) {
                throw new FormatException("Invalid period format");
            }

            return period;
        }

        /// <summary>
        /// Parse period type from its string code
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static PeriodType? ParseFromString(string type) {
            switch (type.ToUpper()) {
                case "M":
                    return PeriodType.Minute;
                case "H":
                    return PeriodType.Hour;
                case "D":
                    return PeriodType.Day;
                case "W":
                    return PeriodType.Week;
                case "MN":
                    return PeriodType.Month;
            }

            return null;
        }


        /// <summary>
        /// Get a string representation
        /// </summary>
        /// <returns>object string representation</returns>
        public override string ToString() {
            switch (Type) {
                case PeriodType.Minute:
                    return "M" + Count;
                case PeriodType.Hour:
                    return "H" + Count;
                case PeriodType.Day:
                    return "D" + Count;
                case PeriodType.Week:
                    return "W" + Count;
                case PeriodType.Month:
                    // A single month prints as "MN" alone, which TryParse reads back as count 1.
                    // The other types always print their count, for example "M1".
                    if (Count == 1) {
                        return "MN";
                    }

                    return "MN" + Count;
            }

            return "?" + Count;
        }

        /// <summary>
        /// Calculate a number of period types in a range
        /// </summary>
        /// <param name="from">range beginning</param>
        /// <param name="to">range end</param>
        /// <returns>number of period in a range</returns>
        public int GetCountInRange(DateTime from, DateTime to) {
            if (from >= to) {
                return 0;
            }

            // Counts whole calendar months by date only, and Count is ignored. Example: Jan 15 to
            // Mar 14 gives 1, because Mar 15 is past the end.
            if (Type == PeriodType.Month) {
                int i = 1;
                while (from.Date.AddMonths(i) <= to.Date) {
                    i++;
                }

                return i - 1;
            }

            // Convert.ToInt32 rounds half to even, and the result is never below 1 for a non-empty
            // range. For H1, 90 minutes gives 2, 150 minutes gives 2 and 20 minutes gives 1.
            return Math.Max(1, Convert.ToInt32((to - from).TotalMinutes / ToMinutes()));
        }
        /// <summary>
        /// Base period types
        /// </summary>
        /// <returns>array of available types</returns>
        public static PeriodType[] GetBaseTypes() {
            // Week is not listed here, although it is parsed, printed and stepped like the other
            // types.
            return new[] { PeriodType.Minute, PeriodType.Hour, PeriodType.Day, PeriodType.Month };
        }
        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader) {
            reader.ReadStartElement();

            // Elements are read by position, not by name, so Type must come before Count just as
            // WriteXml writes them. Values read here bypass the constructor's Count check.
            Type = (PeriodType)reader.ReadElementContentAsInt();
            Count = reader.ReadElementContentAsInt();

            reader.ReadEndElement();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer) {
            writer.WriteStartElement("Type");
            writer.WriteValue((int)Type);
            writer.WriteEndElement();

            writer.WriteStartElement("Count");
            writer.WriteValue(Count);
            writer.WriteEndElement();
        }
        #endregion
    }
}
