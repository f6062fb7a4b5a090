/*
 * Serializable record of an instrument id, a long timestamp and a From-To date range.
 */
using System;

namespace GarsaVik.Client.DataLayer.DTO
{
    [Serializable]
    internal sealed class BarChangedDTO
    {
        public Guid InstrumentId { get; set; }
        public long Timestamp { get; set; }       
        public DateTime From { get; set; }
        public DateTime To { get; set; }
    }

}
