namespace GarsaVik.Common.Contracts.Management.Security
{
    using System;
    using System.ServiceModel;

    using GarsaVik.Common.Contracts.Client.Errors;
    using GarsaVik.Common.Contracts.Client.Global;
    using GarsaVik.Common.Contracts.Management.DTO.Security;
    using GarsaVik.Common.Infrastructure.Interfaces.Global;

    /// <summary>
    /// WCF service contract for managing roles, role localizations, user-role links, and page and
    /// method access lists per role. Unlike IPagesManagement, every operation declares
    /// EntityNotFound&lt;Guid&gt; and ArgumentOutOfRangeException along with the security, access
    /// and null-argument faults. Clients can therefore catch a missing role ID as a typed fault,
    /// even from the parameterless GetRoles. It uses the same contract Namespace as
    /// IPagesManagement, so both contracts share one XML namespace on the wire. Their operation
    /// names therefore must not collide if the contracts are ever merged or exposed on one
    /// endpoint. GetRolePagesACL and SaveRolePageACL overlap with the page ACL operations in
    /// IPagesManagement because both exchange ServiceManagerPageACLDTO. Method-level access is
    /// managed only through MethodACLDTO here. The save and update operations all pair a DTO with
    /// an UpdateKind and return the resulting DTO. Fault attribute order differs between members,
    /// but WCF does not depend on that order.
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.Security")]
    public interface IRolesManagement 
    {
        /// <summary>
        /// The get roles.
        /// </summary>
        /// <returns>
        /// The<see cref="RoleDTO[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        RoleDTO[] GetRoles();

        /// <summary>
        /// The update role.
        /// </summary>
        /// <param name="role">
        /// The role.
        /// </param>
        /// <param name="kind">
        /// The kind.
        /// </param>
        /// <returns>
        /// The<see cref="RoleDTO"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        RoleDTO UpdateRole(RoleDTO role, UpdateKind kind);

        /// <summary>
        /// The get role localizations.
        /// </summary>
        /// <param name="roleID">
        /// The role id.
        /// </param>
        /// <returns>
        /// The<see cref="RoleLocalizableDTO[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullException))]
        RoleLocalizableDTO[] GetRoleLocalizations(Guid roleID);

        /// <summary>
        /// The update role localization.
        /// </summary>
        /// <param name="localization">
        /// The localization.
        /// </param>
        /// <param name="kind">
        /// The kind.
        /// </param>
        /// <returns>
        /// The<see cref="RoleLocalizableDTO"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        RoleLocalizableDTO UpdateRoleLocalization(RoleLocalizableDTO localization, UpdateKind kind);

        /// <summary>
        /// The get role user proxies.
        /// </summary>
        /// <param name="roleID">
        /// The role id.
        /// </param>
        /// <returns>
        /// The<see cref="UserRoleDTO[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        UserRoleDTO[] GetRoleUserProxies(Guid roleID);

        /// <summary>
        /// The update user role proxy.
        /// </summary>
        /// <param name="userRoleProxy">
        /// The user role proxy.
        /// </param>
        /// <param name="kind">
        /// The kind.
        /// </param>
        /// <returns>
        /// The<see cref="UserRoleDTO"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        UserRoleDTO UpdateUserRoleProxy(UserRoleDTO userRoleProxy, UpdateKind kind);

        #region ACL

        /// <summary>
        /// The get role pages acl.
        /// </summary>
        /// <param name="roleID">
        /// The role id.
        /// </param>
        /// <returns>
        /// The<see cref="ServiceManagerPageACLDTO[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        ServiceManagerPageACLDTO[] GetRolePagesACL(Guid roleID);

        /// <summary>
        /// The save role page acl.
        /// </summary>
        /// <param name="acl">
        /// The acl.
        /// </param>
        /// <param name="kind">
        /// The kind.
        /// </param>
        /// <returns>
        /// The<see cref="ServiceManagerPageACLDTO"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        ServiceManagerPageACLDTO SaveRolePageACL(ServiceManagerPageACLDTO acl, UpdateKind kind);

        /// <summary>
        /// The get role methods acl.
        /// </summary>
        /// <param name="roleID">
        /// The role id.
        /// </param>
        /// <returns>
        /// The<see cref="MethodACLDTO[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        MethodACLDTO[] GetRoleMethodsACL(Guid roleID);

        /// <summary>
        /// The save role method acl.
        /// </summary>
        /// <param name="acl">
        /// The acl.
        /// </param>
        /// <param name="kind">
        /// The kind.
        /// </param>
        /// <returns>
        /// The<see cref="MethodACLDTO"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        MethodACLDTO SaveRoleMethodACL(MethodACLDTO acl, UpdateKind kind);

        #endregion
    }
}
