/*
 * Notification naming which account changed and how, adding members 4 and 5 after the base
 * notification's recipient fields.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Notifications
{
    /// <summary>
    /// Класс описывает нотификацию об изменении аккаунта
    /// </summary>
    [Serializable]
    [DataContract(IsReference = false)]
    public class NotificationAccountDTO : NotificationBaseDTO
    {
        #region Действия с аккаунтом

        /// <summary>
        /// Values follow declaration order from zero, so Updated is 0, Activated is 1 and Blocked
        /// is 2; reordering them changes those numbers.
        /// </summary>
        public enum ModificationType
        {
            Updated,

            Activated,

            Blocked,
        }

        #endregion

        #region Свойства

        [DataMember(Order = 4)]
        public ModificationType Type { get; set; }

        [DataMember(Order = 5)]
        public Guid AccountId { get; set; }

        #endregion Свойства
    }
}
