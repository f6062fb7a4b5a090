/*
 * Pairs an instrument with a price type as a value key with its own equality and hashing, so it
 * can key dictionaries. Quote builds one, choosing Bid when Bid is nonzero and Ask otherwise.
 */
using System;
using Proxy.Api.Common;

namespace Proxy.Api.Ouotes.Enum
{
    public struct EtalonKey
    {
        /// <summary>
        /// Calling this() zero-fills the struct first, so the auto-property setters may run in the
        /// constructor.
        /// </summary>
        public EtalonKey(InstrumentIdentificators instrumentId, EtalonPriceType etalonPriceType)
            : this()
        {
            InstrumentId = instrumentId;
            EtalonPriceType = etalonPriceType;
        }

        public InstrumentIdentificators InstrumentId { get; set; }

        public EtalonPriceType EtalonPriceType { get; set; }

        #region Equals, HashCode

        public bool Equals(EtalonKey other)
        {
            return InstrumentId == other.InstrumentId && EtalonPriceType == other.EtalonPriceType;
        }


        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            // Only a boxed EtalonKey can match; other types return false before the cast.
            return obj.GetType() == GetType() && Equals((EtalonKey) obj);
        }

        public override int GetHashCode()
        {
            // The instrument is cast to byte first. For example, instrument 5 with price type 1
            // gives 5*397 = 1985, and 1985 ^ 1 = 1984. Keys that collide still differ through
            // Equals.
            return ((byte) InstrumentId).GetHashCode()*397 ^ (int) EtalonPriceType;
        }

        public static bool operator ==(EtalonKey left, EtalonKey right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(EtalonKey left, EtalonKey right)
        {
            return !left.Equals(right);
        }

        #endregion
    }
}
