namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    using System;
    using System.Runtime.Serialization;

    using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

    /// <summary>
    /// One entry of the balance operations log. BalanceValue is the balance after this operation,
    /// so, for example, a previous balance of 1000 and an ActionValue of 250 give a BalanceValue of
    /// 1250 when the amount is added. Money fields use decimal to avoid binary rounding. Changing a
    /// Name or Order breaks deserialization on existing clients.
    /// </summary>
    [DataContract]
    public class MoneyTransferLogOutputDTO
    {
        /// <summary>
        /// Тип транзакции
        /// </summary>
        [DataMember(Name = "balanceAction", Order=1)]
        public BalanceActionEnumDTO BalanceAction { get; set; }

        /// <summary>
        /// Сумма транзакции
        /// </summary>
        [DataMember(Name = "actionValue", Order = 2)]
        public decimal ActionValue { get; set; }

        /// <summary>
        /// Баланс после проведения тразакции
        /// </summary>
        [DataMember(Name = "balanceValue", Order = 3)]
        public decimal BalanceValue { get; set; }

        /// <summary>
        /// Дата транзакции
        /// </summary>
        [DataMember(Name = "actionDate", Order = 4)]
        public DateTime ActionDate { get; set; }

        /// <summary>
        /// Описание транзакции
        /// </summary>
        [DataMember(Name = "actionDescription", Order = 5)]
        public string ActionDescription { get; set; }

        /// <summary>
        /// Порядк. номер
        /// </summary>
        [DataMember(Name = "number", Order = 6)]
        public int Number { get; set; }

        /// <summary>
        /// Идентификатор транзакции на балансе
        /// </summary>
        [DataMember(Name = "balanceActionId", Order = 7)]
        public Guid BalanceActionId { get; set; }
    }
}
