using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    /// <summary>
    /// Every concrete subtype sent through a base-typed member must be listed here;
    /// NotificationUpdateDTO derives from this class and is listed.
    /// </summary>
    [KnownType(typeof(NotificationUpdateDTO))]
    [KnownType(typeof(NotificationSwapDTO))]
    [KnownType(typeof(NotificationReportStateChanged))]
    [KnownType(typeof(NotificationPositionsDTO))]
    [KnownType(typeof(NotificationTradeConditionsDTO))]
    [KnownType(typeof(NotificationBarsDTO))]
    [KnownType(typeof(NotificationBalanceDTO))]
    [KnownType(typeof(NotificationAccountDTO))]
    [DataContract(IsReference = false)]
    [Serializable]
    public abstract class NotificationBaseDTO:NotificationDTO
    {
        /// <summary>
        /// IsRequired makes deserialization fail when these members are absent.
        /// </summary>
        [DataMember(Order = 2, IsRequired =  true)]
        public bool IsExclude { get; set; }

        [DataMember(Order = 3, IsRequired = true)]
        public String[] AccountNumbers { get; set; }
    }

    [DataContract]
    [Serializable]
    public class NotificationReportStateChanged:NotificationBaseDTO
    {
        /// <summary>
        /// Adding enum members breaks older clients that receive a value they do not know.
        /// </summary>
        [DataMember(Order = 4)]
        public Status ReportStatus { get; set; }

        [DataMember(Order = 5)]
        public Guid RequestId { get; set; }

        public enum Status
        {
            Undefined,
            NoReport,
            Ready,
            Error,
            InProgress
        }
    }

    /// <summary>
    /// Id takes Order 1 and subclasses continue from 2 upward, so new members must not reuse those
    /// numbers.
    /// </summary>
    [DataContract]
    [Serializable]
    public abstract class NotificationDTO
    {
        [DataMember(Order=1)]
        public Guid Id { get; set; }

        /// <summary>
        /// Возвращает реальный тип DTO
        /// </summary>
        /// <returns>Реальный тип DTO который генерировался на сервере</returns>
        public Type GetRealType()
        {
            return this.GetType();
        }
    }
}
