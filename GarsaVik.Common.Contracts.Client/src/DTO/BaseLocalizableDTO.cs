/*
 * Base data contract for localizable records, holding an ID, a culture ID and a row timestamp;
 * IsReference keeps shared instances as references when serialized.
 */
using GarsaVik.Common.Contracts.Client.Global;
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
    /// <summary>
    /// Базовый класс для объектов, имеющие локализацию
    /// </summary>
    [DataContract(IsReference = true)]
    public class BaseLocalizableDTO : IDbEntity, IEditable
    {
        public BaseLocalizableDTO()
        {
        }

        /// <summary>
        /// Only way to set Timestamp in code, because its setter is private.
        /// </summary>
        public BaseLocalizableDTO(byte[] timestamp)
        {
            Timestamp = timestamp;
        }

        #region Свойства

        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public int CultureID { get; set; }

        [DataMember]
        public byte[] Timestamp { get; private set; }

        #endregion
    }
}
