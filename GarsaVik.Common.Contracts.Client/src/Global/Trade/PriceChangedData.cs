/*
 * Record of one price change for an instrument, filled in through Create because all setters are
 * private.
 */
using System;
using GarsaVik.Common.Infrastructure.Interfaces.Tick;

namespace GarsaVik.Common.Contracts.Client.Global.Trade
{
    public class PriceChangedData : IEquatable<PriceChangedData>
    {
        public Guid InstrumentID { get; private set; }
        public PriceType PriceType { get; private set; }
        public decimal Price { get; private set; }
        public DateTime Time { get; private set; }
        
        public static PriceChangedData Create(Guid instrumentID, PriceType priceType, decimal price, DateTime dateTime)
        {
            return new PriceChangedData
                {
                    InstrumentID = instrumentID,
                    PriceType = priceType,
                    Price = price,
                    Time = dateTime
                };
        }

        /// <summary>
        /// Identity is the instrument plus the price type only. Price and Time are ignored, so two
        /// updates of the same price type for one instrument compare equal even when their prices
        /// differ.
        /// </summary>
        public bool Equals(PriceChangedData other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.PriceType, PriceType) && other.InstrumentID.Equals(InstrumentID);
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as PriceChangedData);
        }

        /// <summary>
        /// Hashes the same two fields that Equals compares, so equal objects share a hash.
        /// Multiplying by 397 spreads PriceType before the XOR, and unchecked lets the product
        /// wrap.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (PriceType.GetHashCode() * 397) ^ InstrumentID.GetHashCode();
            }
        }

        /// <summary>
        /// The static Equals handles nulls, so two null operands are equal, but a null and a
        /// non-null are not.
        /// </summary>
        public static bool operator ==(PriceChangedData left, PriceChangedData right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(PriceChangedData left, PriceChangedData right)
        {
            return !Equals(left, right);
        }
    }
}
