using System;
using System.ServiceModel;

using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.Trade
{
    /// <summary>
    /// Amounts are long, so fractional sums cannot be passed. Both operations declare only
    /// ArgumentNullException and SecurityError faults. Callers should check the bool result, since
    /// false signals failure without a fault. This interface has no ServiceContract attribute,
    /// although its methods carry OperationContract.
    /// </summary>
    public interface IAccountBalanceManagement
    {
        /// <summary>
        /// Зачисляет деньги на баланс счета указанного счета
        /// </summary>
        /// <param name="accountID">Идентификатор счета</param>
        /// <param name="amount">Кол-во денег которое надо перевести на счет</param>
        /// <returns>True – если успешно</returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        bool DepositMoney(Guid accountID, long amount);

        /// <summary>
        /// Списывает деньги с баланса счета указанного счета
        /// </summary>
        /// <param name="accountID">Идентификатор счета</param>
        /// <param name="amount">Кол-во денег которое надо списать со счета</param>
        /// <returns>True – если успешно</returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        bool WithdrawMoney(Guid accountID, long amount);
    }
}
