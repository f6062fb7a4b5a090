using GarsaVik.Common.Contracts.Client.Global;
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO
{
    /// <summary>
    /// Класс описывает категорию инструментов
    /// </summary>
    [DataContract]
    public class InstrumentsCategoryDTO : IDbEntity, IEditable
    {
        #region Конструкторы

        /// <summary>
        /// Стандартный конструктор
        /// </summary>
        public InstrumentsCategoryDTO() { }

        /// <summary>
        /// Конструктор для IDbBind
        /// </summary>
        public InstrumentsCategoryDTO(byte[] timestamp)
        {
            // Only this constructor assigns Timestamp; the parameterless one leaves it null until
            // the serializer fills it.
            Timestamp = timestamp;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Номер по порядку в списке
        /// </summary>
        [DataMember]
        public int OrderNumber { get; set; }

        /// <summary>
        /// Идентификатор
        /// </summary>
        [DataMember]
        public Guid ID { get; set; }

        /// <summary>
        /// Private setter still round-trips, because DataContractSerializer writes private setters
        /// of DataMember properties.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; private set; }

        /// <summary>
        /// Локализация по-умолчанию
        /// </summary>
        [DataMember]
        public InstrumentsCategoryLocalizationDTO DefaultLocalization { get; set; }

        #endregion Свойства
    }
}
