/*
 * Describes a single price tick: instrument, price type, time, price, volume and a sequence
 * number. All properties have private setters, so a tick cannot change after construction except
 * through deserialization.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using GarsaVik.Common.Infrastructure.Interfaces.Tick;

namespace GarsaVik.Common.Contracts.Client.TickService.DTO
{
    [DebuggerDisplay( "InstrumentID: {InstrumentID}; Price:{Price}; Volume:{Volume}; {TickType}; {Time}" )]
    [DataContract]
    public class TickInfoDTO
    {
        /// <summary>
        /// Takes only a sequence and fills the other fields with fixed values: Guid.Empty, Ask,
        /// DateTime.MinValue, and -1 for price and volume.
        /// </summary>
        public TickInfoDTO( long sequence )
        {
            Sequence = sequence;
            InstrumentID = Guid.Empty;
            TickType = PriceType.Ask;
            Time = DateTime.MinValue;
            Price = -1;
            Volume = -1;
        }

        /// <summary>
        /// Performs no validation, so any price, volume or empty instrument ID is stored as given.
        /// </summary>
        public TickInfoDTO( Guid instrumentID, PriceType type, DateTime time, double price, double volume, long sequence )
        {
            InstrumentID = instrumentID;
            TickType = type;
            Time = time;
            Price = price;
            Volume = volume;
            Sequence = sequence;
        }

        [DataMember]
        public Guid InstrumentID { get; private set; }

        [DataMember]
        public PriceType TickType { get; private set; }

        [DataMember]
        public DateTime Time { get; private set; }

        [DataMember]
        public double Price { get; private set; }

        [DataMember]
        public double Volume { get; private set; }

        [DataMember]
        public long Sequence { get; private set; }

        /// <summary>
        /// Omits Sequence, so two ticks differing only in sequence print identically.
        /// </summary>
        public override string ToString()
        {
            return String.Format( "{0} {1} Price:{2} Volume:{3} {4}", InstrumentID, TickType, Price, Volume, Time );
        }
    }
}
