namespace GarsaVik.Common.Contracts.Management.Security
{
    using Client.DTO;
    using Client.Errors;
    using Client.Global;
    using Client.Global.MoneyTransfer;
    using Infrastructure.Interfaces.Global;
    using System;
    using System.ServiceModel;

    /// <summary>
    /// Реализует сервис управления правилами перевода денежных средств.
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.Security")]
    public interface IMoneyTransferManagement
    {
        /// <summary>
        /// Возвращает все правила перевода денежных средств.
        /// </summary>
        /// <param name="restriction">Ограничения.</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(AccessError))]
        MoneyTransferRuleDTO[] GetAllMoneyTransferRules(Restriction restriction);

        /// <summary>
        /// Возвращает правило перевода денежных средств.
        /// </summary>
        /// <param name="ruleID">Уникальный идентификатор правила перевода.</param>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        MoneyTransferRuleDTO GetMoneyTransferRuleByID(Guid ruleID);

        /// <summary>
        /// Возвращает правила перевода денежных средств для счета.
        /// </summary>
        /// <param name="accountID">ID счета.</param>
        /// <param name="restriction">Ограничения.</param>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        MoneyTransferRuleDTO[] GetMoneyTransferRulesForAccount(Guid accountID, Restriction restriction);

        /// <summary>
        /// Возвращает правила перевода денежных средств для пользователя.
        /// </summary>
        /// <param name="userID">ID пользователя.</param>
        /// <param name="restriction">Ограничения.</param>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        MoneyTransferRuleDTO[] GetMoneyTransferRulesForUser(Guid userID, Restriction restriction);

        /// <summary>
        /// Возвращает правила перевода денежных средств для типа счета.
        /// </summary>
        /// <param name="accountType">Тип счета.</param>
        /// <param name="restriction">Ограничения.</param>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(AccessError))]
        MoneyTransferRuleDTO[] GetMoneyTransferRulesForAccountType(string accountType, Restriction restriction);

        /// <summary>
        /// Обновляет правило перевода денежных средств.
        /// </summary>
        /// <param name="rule">Обновляемое правило перевода денежных средств.</param>
        /// <param name="kind">Вид обновления.</param>
        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        MoneyTransferRuleDTO UpdateMoneyTransferRule(MoneyTransferRuleDTO rule, UpdateKind kind);

        /// <summary>
        /// Возвращает информацию о движении денег по счетам.
        /// </summary>
        /// <param name="dateFrom">Дата начала.</param>
        /// <param name="dateTo">Дата окончания.</param>
        /// <param name="forAccountNumber">Номер счета.</param>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        MoneyTransferLogDTO[] GetAllMoneyTransaction(DateTime dateFrom, DateTime dateTo, string forAccountNumber);

        /// <summary>
        /// Возвращает информацию о движении денег по счету.
        /// </summary>
        /// <param name="accountID">ID счета.</param>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        MoneyTransferLogDTO[] GetAllMoneyTransactionForAccount(Guid accountID);

        /// <summary>
        /// Возвращает информацию о движении денег по правилу перевода денежных средств.
        /// </summary>
        /// <param name="ruleID">ID правила.</param>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        MoneyTransferLogDTO[] GetAllMoneyTransactionForRule(Guid ruleID);

        /// <summary>
        /// Возвращает информацию о перемещении денежных средств.
        /// </summary>
        /// <param name="transactionID">ID транзакции.</param>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        MoneyTransferLogDTO GetMoneyTransferByID(Guid transactionID);

        /// <summary>
        /// Выполняет откат указанной транзакции.
        /// </summary>
        /// <param name="transferLogID">Уникальный идентификатор транзакции.</param>
        /// <param name="rollbackDescription">Описание отката.</param>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        MoneyTransferLogDTO MoneyTransferRollback(Guid transferLogID, string rollbackDescription);

        /// <summary>
        /// Выполняет откат транзакций, которые происходили за указанный период.
        /// </summary>
        /// <param name="dateFrom">Дата и время начала периода.</param>
        /// <param name="dateTo">Дата и время окончания периода.</param>
        /// <param name="forAccountID">Идентификатор учетной записи, чьи транзакции будут быть отменены.</param>
        /// <param name="rollbackDescription">Описание отката.</param>
        /// <returns>Список транзакций, по которым был выполнен откат.</returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        MoneyTransferLogDTO[] RollbackForTimeInterval(DateTime dateFrom, DateTime dateTo, Guid forAccountID, 
            string rollbackDescription);
    }
}
