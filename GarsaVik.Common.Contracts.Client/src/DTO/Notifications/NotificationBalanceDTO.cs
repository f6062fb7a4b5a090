using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Notifications
{
    /// <summary>
    /// Нотификация изменения баланса (внесения/вывода средств либо закрытия позиции)
    /// </summary>
    [Serializable]
    [DataContract(IsReference = false)]
    public class NotificationBalanceDTO : NotificationBaseDTO
    {
        #region Причины модификаций

        /// <summary>
        /// Members are sent by name, so renaming PositionClosed or MoneyTransactions breaks peers;
        /// adding members needs both sides updated.
        /// </summary>
        public enum ModificationReasone
        {
            PositionClosed,

            MoneyTransactions,
        }

        #endregion

        #region Свойства

        /// <summary>
        /// На каком аккаунте произошли изменения
        /// </summary>
        [DataMember(Order = 4)]
        public Guid AccountId { get; set; }

        /// <summary>
        /// Тип изменения
        /// </summary>
        [DataMember(Order = 5)]
        public ModificationReasone ModificationType { get; set; }

        #endregion Свойства
    }
}
