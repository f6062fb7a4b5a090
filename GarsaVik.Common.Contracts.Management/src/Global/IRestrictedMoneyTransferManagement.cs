/*
 * Declares a WCF contract for read-only money queries: transfers within a date range, account
 * identifiers as strings, and a balance on one date. None of the operations takes a user or
 * account ID as a parameter. All three declare the same five faults.
 */
using System;
using System.ServiceModel;
using GarsaVik.Common.Contracts.Client.DTO;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Management.Global
{
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.Global")]
    public interface IRestrictedMoneyTransferManagement
    {
        /// <summary>
        /// Both bounds are plain DateTime values, so their Kind, local or UTC, travels with them
        /// and both ends must agree on it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(AccessError))]
        RestrictedMoneyTransferLogDTO[] GetAllMoneyTransactionForCurrentAccount(DateTime fromDate, DateTime toDate);

        /// <summary>
        /// Returns strings rather than Guids, unlike the other ID values in these contracts.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(AccessError))]
        String[] GetAllAccountsForCurrentUser();

        /// <summary>
        /// Decimal? lets the service return null, which is distinct from a zero balance.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(AccessError))]
        Decimal? GetBalanceOnDate(DateTime date);

    }
}
