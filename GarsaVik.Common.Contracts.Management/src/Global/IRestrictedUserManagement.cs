/*
 * Declares a WCF contract for creating a user and changing the current user's password, with the
 * password values passed as separate string arguments.
 */
using System;
using System.ServiceModel;
using GarsaVik.Common.Contracts.Management.DTO;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Errors.DTO;

namespace GarsaVik.Common.Contracts.Management.Global
{
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.Global")]
    public interface IRestrictedUserManagement
    {
        /// <summary>
        /// The password goes beside the UserDTO, which has no password field.
        /// ExceptionWithDetailDTO&lt;ManagementUserErrorCode&gt; lets a caller branch on a typed
        /// error code.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<ManagementUserErrorCode>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        UserDTO CreateUser(UserDTO user, string passwordHash);

        /// <summary>
        /// Takes no user ID; which user is changed is decided by the service.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<ManagementUserErrorCode>))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        void ChangePasswordForCurrentUser(string oldPswHash, string newPswHash);
    }
}
