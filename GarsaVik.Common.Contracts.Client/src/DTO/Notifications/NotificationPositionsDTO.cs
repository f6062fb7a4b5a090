using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Notifications
{
    /// <summary>
    /// Класс описывает нотификацию об изменении позиции
    /// </summary>
    [Serializable]
    [DataContract(IsReference = false)]
    public class NotificationPositionsDTO : NotificationBaseDTO
    {
        #region Действия с позицией

        /// <summary>
        /// Wire values are member names, so renaming or removing a member breaks existing clients.
        /// </summary>
        public enum ModificationType
        {
            Opened,

            Modified,

            Closed,

            PendingCreated,

            Canceled
        }

        #endregion

        #region Свойства

        [DataMember(Order = 4)]
        public ModificationType Type { get; set; }

        [DataMember(Order = 5)]
        public Guid PositionId { get; set; }

        /// <summary>
        /// (Не равно дате-времени) а хронологическая последовательность - проядок операций Последовательность времени совершаемых операций
        /// </summary>
        [DataMember(Order = 6)]
        public long Timestamp { get; set; }

        #endregion Свойства
    }
}
