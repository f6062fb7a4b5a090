/*
 * Declares a WCF service contract with two operations that subscribe or unsubscribe a name and
 * Guid pair. Both declare the same faults: security, access, a null argument, and an entity not
 * found by its Guid.
 */
using System;

namespace GarsaVik.Common.Contracts.Management.TickService
{
    using System.ServiceModel;

    using Common.Contracts.Client.Errors;
    using Common.Contracts.Client.Global;

    /// <summary>
    /// The contract namespace is the Client one, not this file's C# namespace. WCF puts it in the
    /// message names, so changing it breaks clients built against it.
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Client.TickService.Interface")]
    public interface ITickServiceManagement
    {
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        void Subscribe(string name, Guid id);

        /// <summary>
        /// Takes the same name and Guid as Subscribe and declares the same faults.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        void Unsubscribe(string name, Guid id);
    }
}
