using System;
using System.Runtime.Serialization;
using System.Globalization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input
{
    /// <summary>
    /// Класс учета данных по входящему пакету информации о закрытыз позициях
    /// </summary>
    [DataContract]
    public class PositionCloseInfoInputDTO
    {

        /// <summary>
        /// Тип возвращаемых объектов
        /// </summary>
        public enum Includes
        {
            /// <summary>
            /// Полный ответ с позициями/заявками и лотами
            /// </summary>
            Full = 0,
            /// <summary>
            /// Только позиции/заявки
            /// </summary>
            Position = 1,
            /// <summary>
            /// Только лоты
            /// </summary>
            MoneyTransferLog = 2
        }

        /// <summary>
        /// Дата начала запрашиваемого периода закрытых позиций
        /// </summary>
        
        public DateTime? DateStart { get; set; }

        /// <summary>
        /// Дата начала запрашиваемого периода закрытых позиций.
        /// </summary>
        [DataMember(Order = 1, Name = "dateStart")]
        private String DateStartJson
        {
            // The data member is this private string rather than DateStart itself, so the wire
            // carries invariant-culture text instead of the serializer's own date format.
            get
            {
                // A null date is sent as an empty string. The invariant general pattern keeps
                // whole seconds only, so any sub-second part is lost.
                return (this.DateStart == null) ? String.Empty : DateStart.Value.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                // Null or empty input leaves DateStart as it was, so an absent start stays null.
                if(!String.IsNullOrEmpty(value))
                {
                    // Text that does not parse throws FormatException, and deserialization of the
                    // message fails.
                    DateStart = DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal) ;
                    // Text with an offset or designator is converted to UTC; other text is relabelled
                    // as UTC without shifting its clock time, so incoming text is read as UTC.
                    DateStart = DateTime.SpecifyKind(DateStart.Value, DateTimeKind.Utc);
                }
            }
        }

        /// <summary>
        /// Дата окончания запрашиваемого периода закрытых позиций
        /// </summary>
        public DateTime? DateEnd { get; set; }

        /// <summary>
        /// Дата окончания запрашиваемого периода закрытых позиций.
        /// </summary>
        [DataMember(Order = 2, Name = "dateEnd")]
        private String DateEndJson
        {
            // Serialized the same way as dateStart, as invariant-culture text.
            get
            {
                return (this.DateEnd == null) ? String.Empty : DateEnd.Value.ToString(CultureInfo.InvariantCulture);
            }
            set
            {
                // Null or empty input leaves DateEnd as it was.
                if (!String.IsNullOrEmpty(value))
                {
                    DateEnd = DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                    // The value is relabelled as UTC as DateStart is, so
                    // both period bounds share one kind.
                    DateEnd = DateTime.SpecifyKind(DateEnd.Value, DateTimeKind.Utc);
                }
            }
        }
        
        /// <summary>
        /// Параметр уточнения информации в ответе с сервера. Если не передавать, то полная информация (FDK.Enums.ResponseType.Full)
        /// </summary>
        [DataMember(Order = 3, Name = "serverAnswerType")]
        public Includes ServerAnswerType { get; set; }

        /// <summary>
        /// Идентификатор позиции
        /// </summary>
        [DataMember(Order = 4, Name = "positionId")]
        public Guid? PositionId { get; set; }

        /// <summary>
        /// Идентификатор метки по позициям
        /// </summary>
        
        [DataMember(Order = 5, Name = "timestampPos")]
        public Int64? TimeStampPositions { get; set; }

        /// <summary>
        /// Идентификатор метки по лотам стоимости
        /// </summary>
        [DataMember(Order = 6, Name = "timestampMTL")]
	    public Int64? TimeStampMoneyTransferLogs { get; set; }


        /// <summary>
        /// Признак кэширования
        /// </summary>
	    [DataMember(Order = 7, Name = "responsePack")]
        public Boolean ResponsePack { get; set; }

    }
}
