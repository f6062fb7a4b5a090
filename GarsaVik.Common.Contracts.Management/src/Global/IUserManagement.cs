/*
 * Declares the WCF service contract for user administration: locations and their localizations,
 * users, their accounts and roles, password changes and a log of user sessions. Getters take an ID
 * or filter values and return DTOs or DTO arrays. Updates take a DTO with an UpdateKind and return
 * a DTO of the same type. Most operations declare EntityNotFound<Guid> alongside access, security
 * and argument faults, so clients should be ready to catch it.
 */
using GarsaVik.Common.Contracts.Client.DTO;
using GarsaVik.Common.Contracts.Client.DTO.Accounts;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Management.DTO.Security;
using System;
using System.ServiceModel;
using GarsaVik.Common.Infrastructure.Interfaces.Global;
using GarsaVik.Common.Contracts.Management.DTO;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.Global {
    /// <summary>
    /// Uses the same contract namespace as ITradeManagement, so both sets of operations are
    /// qualified under one XML namespace.
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.Global")]
    public interface IUserManagement {

        /// <summary>
        /// Carries the same fault set as the instrument saves, including concurrency and update
        /// faults, but not EntityNotFound&lt;Guid&gt;.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(ArgumentNullException))]
        LocationDTO UpdateLocation(LocationDTO location, UpdateKind kind);

        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        LocationDTO GetLocation(Guid locationID);

        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        LocationLocalizationDTO[] GetLocationLocalizations(Guid locationID);

        /// <summary>
        /// Unlike UpdateLocation, this update declares no EntityNotFound&lt;Guid&gt; fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        LocationLocalizationDTO UpdateLocationLocalizationDTO(LocationLocalizationDTO localization, UpdateKind updateKind);

        [OperationContract]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        UserDTO[] GetAllUsers();

        /// <summary>
        /// Returns the accounts linked to one user ID as BaseAccountDTO items, so a client reads
        /// user accounts in a separate call from GetAllUsers.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(SecurityError))]
        BaseAccountDTO[] GetUserAccounts(Guid userID);

        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(AccessError))]
        UserDTO UpdateUser(UserDTO user, UpdateKind kind);

        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        UserRoleDTO[] GetUserRoles(Guid userID);

        /// <summary>
        /// The contract carries the new credential only as a string, so the client and the service
        /// must agree on how that value is produced.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentNullException))]
        UserDTO ChangeUserPassword(UserDTO user, string hash);

        /// <summary>
        /// Both date bounds are nullable, so a caller may leave either one unset. The string
        /// filters are passed as given, with no format fixed by the contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        AuthenticationLogDTO[] GetUsersSessions(string userName, string accountNumber, DateTime? fromDate, DateTime? toDate);
    }
}
