/*
 * Abstract base for notifications aimed at accounts: it adds a list of account numbers and a flag
 * telling whether that list names the recipients or the excluded accounts. Both members are
 * required, so a message lacking either fails to deserialize.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Notifications
{
    /// <summary>
    /// Each KnownType lets the serializer accept that subclass where this base type is declared.
    /// </summary>
    [Serializable]
    [KnownType(typeof(NotificationPositionsDTO))]
    [KnownType(typeof(NotificationBalanceDTO))]
    [KnownType(typeof(NotificationAccountDTO))]
    [KnownType(typeof(NotificationSwapDTO))]
    [DataContract(IsReference = false)]
    [KnownType(typeof(NotificationTradeConditionsDTO))]
    [KnownType(typeof(NotificationBarsDTO))]
    [KnownType(typeof(NotificationUpdateDTO))]
    public abstract class NotificationBaseDTO : NotificationDTO
    {
        protected NotificationBaseDTO()
        {
        }

        #region Свойства

        /// <summary>
        /// Является ли список аккаунтов, указанный в поле AccountNumbers исключением или упоминанием
        /// </summary>
        [DataMember(Order = 2, IsRequired = true)]
        public bool IsExclude { get; set; }


        /// <summary>
        /// Список аккаунтов которым посылается нотификация
        /// </summary>
        [DataMember(Order = 3, IsRequired = true)]
        public string[] AccountNumbers { get; set; }

        #endregion Свойства
    }
}
