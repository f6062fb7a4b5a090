using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
    /// <summary>
    /// Закрытая позиция
    /// </summary>
    [DataContract]
    public class ClosedPositionDTO : PositionDTO
    {
        /// <summary>
        /// Дата закрытия
        /// </summary>
        [DataMember]
        public DateTime Closed { get; set; }

        /// <summary>
        /// Цена закрытия
        /// </summary>
        [DataMember]
        public decimal ClosePrice { get; set; }
    }
}
