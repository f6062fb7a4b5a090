using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.HistoryService
{
    /// <summary>
    /// Измененный бар, описывает интервал в котором были изменения временных рядов у указанного (InstrumentID) инструмента.
    /// </summary>
    [Serializable]
    [DataContract]
    public class BarChangedDTO
    {
        /// <summary>
        /// An opaque version stamp for the change, carried as raw bytes.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; set; }

        /// <summary>
        /// Start and stop bound the interval whose series changed; ChangeTime is when the change
        /// happened.
        /// </summary>
        [DataMember]
        public DateTime ChangeStartTime { get; set; }

        [DataMember]
        public DateTime ChangeStopTime { get; set; }

        [DataMember]
        public DateTime ChangeTime { get; set; }

        [DataMember]
        public Guid InstrumentID { get; set; }
    }
}
