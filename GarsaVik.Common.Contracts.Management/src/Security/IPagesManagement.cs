namespace GarsaVik.Common.Contracts.Management.Security
{
    using System;
    using System.ServiceModel;

    using Common.Contracts.Client.Global;

    using DTO.Security;
    using GarsaVik.Common.Infrastructure.Interfaces.Global;

    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.Security")]
    public interface IPagesManagement
    {
        /// <summary>
        ///  Gets the service mgr pages.
        /// </summary>
        /// <returns> The<see cref="ServiceManagerPageDTO[]" />. </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        ServiceManagerPageDTO[] GetServiceManagerPages();

        /// <summary>
        /// The update service manager page.
        /// </summary>
        /// <param name="page">
        /// The service manager page DTO. 
        /// </param>
        /// <param name="kind">
        /// The kind to update. 
        /// </param>
        /// <returns>
        /// The<see cref="ServiceManagerPageDTO"/>. 
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullException))]
        ServiceManagerPageDTO UpdateServiceManagerPage(ServiceManagerPageDTO page, UpdateKind kind);

        /// <summary>
        /// The get page localizations.
        /// </summary>
        /// <param name="pageID">
        /// The page id.
        /// </param>
        /// <returns>
        /// The<see cref="ServiceManagerPageLocalizationDTO[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        ServiceManagerPageLocalizationDTO[] GetPageLocalizations(Guid pageID);

        /// <summary>
        /// The update page localization.
        /// </summary>
        /// <param name="page">
        /// The page.
        /// </param>
        /// <param name="kind">
        /// The kind.
        /// </param>
        /// <returns>
        /// The<see cref="ServiceManagerPageLocalizationDTO"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullException))]
        ServiceManagerPageLocalizationDTO UpdatePageLocalization(ServiceManagerPageLocalizationDTO page, UpdateKind kind);

        /// <summary>
        /// The get data providers.
        /// </summary>
        /// <returns>
        /// The<see cref="ServiceManagerDataProviderDTO[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        ServiceManagerDataProviderDTO[] GetDataProviders();

        /// <summary>
        /// The update data provider.
        /// </summary>
        /// <param name="dataProvider">
        /// The data provider.
        /// </param>
        /// <param name="kind">
        /// The kind.
        /// </param>
        /// <returns>
        /// The<see cref="ServiceManagerDataProviderDTO"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        ServiceManagerDataProviderDTO UpdateDataProvider(ServiceManagerDataProviderDTO dataProvider, UpdateKind kind);

        /// <summary>
        /// The get enabled service mgr pages.
        /// </summary>
        /// <returns>
        /// The<see cref="ServiceManagerPageDTO[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        ServiceManagerPageDTO[] GetEnabledServiceManagerPages();

        /// <summary>
        /// The get enabled service mgr pages for a user.
        /// </summary>
        /// <param name="accountID">
        /// The account id.
        /// </param>
        /// <returns>
        /// The<see cref="ServiceManagerPageDTO[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        ServiceManagerPageDTO[] GetEnabledServiceManagerPagesForUser(System.Guid accountID);
        #region ACL Management

        /// <summary>
        /// The get acl for role and page.
        /// </summary>
        /// <param name="roleID">
        /// The role id.
        /// </param>
        /// <param name="pageID">
        /// The page id.
        /// </param>
        /// <returns>
        /// The<see cref="ServiceManagerPageACLDTO"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullException))]
        ServiceManagerPageACLDTO GetACLForRoleAndPage(Guid roleID, Guid pageID);

        /// <summary>
        /// The get acl for role.
        /// </summary>
        /// <param name="roleID">
        /// The role id.
        /// </param>
        /// <returns>
        /// The<see cref="ServiceManagerPageACLDTO[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullException))]
        ServiceManagerPageACLDTO[] GetACLForRole(Guid roleID);

        /// <summary>
        /// The get acl for page.
        /// </summary>
        /// <param name="pageID">
        /// The page id.
        /// </param>
        /// <returns>
        /// The<see cref="ServiceManagerPageACLDTO[]"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullException))]
        ServiceManagerPageACLDTO[] GetACLForPage(Guid pageID);

        /// <summary>
        /// The update acl.
        /// </summary>
        /// <param name="pageACL">
        /// The page acl.
        /// </param>
        /// <param name="kind">
        /// The kind.
        /// </param>
        /// <returns>
        /// The<see cref="ServiceManagerPageACLDTO"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullException))]
        ServiceManagerPageACLDTO UpdateACL(ServiceManagerPageACLDTO pageACL, UpdateKind kind);

        /// <summary>
        /// Gets access type for page
        /// </summary>
        /// <param name="pageID">
        /// Page ID
        /// </param>
        /// <returns>
        /// The<see cref="AccessType"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        AccessType GetAccessTypeForPage(Guid pageID);

        /// <summary>
        /// Gets access type for method
        /// </summary>
        /// <param name="interfaceName">
        /// Methods interface name
        /// </param>
        /// <param name="methodName">
        /// Method name
        /// </param>
        /// <returns>
        /// The<see cref="AccessType"/>.
        /// </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        AccessType GetAccessTypeForMethod(string interfaceName, string methodName);

        #endregion
    }
}
