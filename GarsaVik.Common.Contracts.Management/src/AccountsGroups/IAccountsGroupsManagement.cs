/*
 * Declares a WCF service contract for reading and editing accounts groups, the system subaccounts
 * in them and the pos processors a group can point to, plus the PosProcessorState enum used as a
 * processor filter. The three read calls take nullable arguments, so a caller can send no value
 * for a filter. The two write calls take or return AccountsGroupDTO. Every operation declares the
 * same five typed faults, so client code can catch EntityNotFound<Guid>, the two argument
 * exceptions, SecurityError and AccessError in one uniform way.
 */
using System;
using System.ServiceModel;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Management.DTO.AccountsGroups;
using GarsaVik.Common.Infrastructure.Interfaces.Global;

namespace GarsaVik.Common.Contracts.Management.AccountsGroups
{
    /// <summary>
    /// Crosses the wire inside PosProcessorDTO and as the GetPosProcessors argument. With no
    /// DataContract attribute, members are serialized by name, so renaming one changes what older
    /// clients read.
    /// </summary>
    public enum PosProcessorState
    {
        /// <summary>
        /// Zero value, so a PosProcessorDTO whose state was never set reports New.
        /// </summary>
        New,
        InProcess
    }

    /// <summary>
    /// This string becomes the contract's XML namespace, and client and service must use the same
    /// one for messages to match.
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.AccountsGroups")]
    public interface IAccountsGroupsManagement
    {
        #region Accounts groups
        /// <summary>
        /// Возвращает список системных субсчетов заданного контрольного счёта и группы
        /// </summary>
        /// <param name="groupID">Идентификатор группы</param>
        /// <returns>Список системных субсчетов</returns>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        SystemSubAccountDTO[] GetSystemSubAccounts(Guid? groupID, Guid? systemAccountID);
        
        /// <summary>
        /// Возвращает список групп пос процессоров
        /// </summary>
        /// <returns>Список групп</returns>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        AccountsGroupDTO[] GetAccountsGroups(Guid? posProcessorID);

        /// <summary>
        /// Passing null sends no state at all; how the service treats a missing filter is decided
        /// by its implementation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        PosProcessorDTO[] GetPosProcessors(PosProcessorState? posProcessorState);

        /// <summary>
        /// The group's Timestamp has a private setter, so a client can only send back a value it
        /// received from an earlier read.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        AccountsGroupDTO UpdateAccountsGroup(AccountsGroupDTO accountsGroup, UpdateKind kind);

        /// <summary>
        /// Both IDs are non-nullable, unlike the read filters, so a caller must always name both an
        /// account and a group.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        AccountsGroupDTO MoveAccountToGroup(Guid accountID, Guid groupID);
        #endregion
    }
}
