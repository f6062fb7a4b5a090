using System;
using System.ServiceModel;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Management.DTO.Security;
using GarsaVik.Common.Infrastructure.Interfaces.Global;

namespace GarsaVik.Common.Contracts.Management.Security
{
    /// <summary>
    /// Сервис управления метаданными функционала системы.
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.Security")]
    public interface IMetadataManagement
    {
        #region Interface

        /// <summary>
        /// Получить интерфейсы.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        InterfaceDTO[] GetInterfaces();

        /// <summary>
        /// Обновить интерфейс.
        /// </summary>
        /// <param name="interfaceDTO">Обновляемый интерфейс.</param>
        /// <param name="kind">Тип обновления.</param>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        InterfaceDTO UpdateInterface(InterfaceDTO interfaceDTO, UpdateKind kind);

        #endregion

        #region Method

        /// <summary>
        /// Получить методы.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        MethodDTO[] GetMethods();

        /// <summary>
        /// Получить методы, которые установлены для заданного интерфейса.
        /// </summary>
        /// <param name="interfaceID">ID интерфейса.</param>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        MethodDTO[] GetInterfaceMethods(Guid interfaceID);

        /// <summary>
        /// Обновить метод.
        /// </summary>
        /// <param name="method">Обновляемый метод.</param>
        /// <param name="kind">Тип обновления.</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentNullException))]
        MethodDTO UpdateMethod(MethodDTO method, UpdateKind kind);

        /// <summary>
        /// Получить для метода ACL для ролей.
        /// </summary>
        /// <param name="methodID">ID метода.</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentNullException))]
        MethodACLDTO[] GetMethodRolesACL(Guid methodID);

        #endregion
    }
}
