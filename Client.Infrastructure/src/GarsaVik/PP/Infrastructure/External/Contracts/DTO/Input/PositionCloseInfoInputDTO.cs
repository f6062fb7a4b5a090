using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    /// <summary>
    /// Описывает запрос информации о закрытии позиции
    /// </summary>
    [DataContract]
    public class PositionCloseInfoInputDTO
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public PositionCloseInfoInputDTO()
        {

        }
        /// <summary>
        /// Представляет дату, начиная с которой запрашивается информация
        /// </summary>
        public DateTime? DateStart { get; set; }

        /// <summary>
        /// Представляет дату, начиная с которой запрашивается информация
        /// </summary>
        [DataMember(Name = "dateStart", Order = 1)]
        private string DateStartJson
        {
            // DateStart goes over the wire as an invariant-culture string instead of a DateTime.
            get
            {
                // A null date is sent as an empty string.
                return DateStart != null ? DateStart.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
            }
            // Null or empty text leaves DateStart as it was, so a missing value keeps the
            // property's current state.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Text that is not in invariant format makes DateTime.Parse throw during
                    // deserialization.
                    DateStart = DateTime.Parse(value, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Представляет дату, до которой запрашивается информация
        /// </summary>
        public DateTime? DateEnd { get; set; }

        /// <summary>
        /// Представляет дату, до которой запрашивается информация
        /// </summary>
        [DataMember(Name = "dateEnd", Order = 2)]
        private string DateEndJson
        {
            // DateEnd follows the same string round-trip as DateStart, with the same loss of
            // milliseconds and Kind.
            get
            {
                return DateEnd != null ? DateEnd.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
            }
            // Null or empty text leaves DateEnd unchanged.
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Malformed text throws FormatException here.
                    DateEnd = DateTime.Parse(value, CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Содержит тип ответа
        /// </summary>
        [DataMember(Name = "serverAnswerType", Order = 3)]
        public Includes ServerAnswerType { get; set; }

        /// <summary>
        /// Представляет идентификатор позиции
        /// </summary>
        [DataMember(Name = "positionId", Order = 4)]
        public Guid? PositionId { get; set; }

        /// <summary>
        /// Позиции, начиная с которых запрашивается информация
        /// </summary>
        [DataMember(Name = "timestampPos", Order = 5)]
        public long? TimeStampPositions { get; set; }

        /// <summary>
        /// Переводы средств, начиная с которых запрашивается информация
        /// </summary>
        [DataMember(Name = "timestampMTL", Order = 6)]
        public long? TimeStampMoneyTransferLogs { get; set; }

        /// <summary>
        /// Представляет флаг для проверки ответа
        /// </summary>
        [DataMember(Name = "responsePack", Order = 7)]
        public bool ResponsePack { get; set; }

        /// <summary>
        /// Тип ответа
        /// </summary>
        public enum Includes
        {
            /// <summary>
            /// Полная
            /// </summary>
            Full = 0,
            /// <summary>
            /// только информации позиции
            /// </summary>
            Position = 1,
            /// <summary>
            /// только инф о переводе
            /// </summary>
            MoneyTransferLog = 2,
        }
    }
}
