/*
 * Declares a WCF contract for starting, stopping and querying hosted services by string ID, with
 * GetServicesID returning the list of IDs.
 */
using System;
using System.ServiceModel;
using GarsaVik.Common.Contracts.Management.DTO;

namespace GarsaVik.Common.Contracts.Management.Global
{
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.Global")]
    public interface IServicesManagement
    {
        /// <summary>
        /// The faults are named with a Client.Global prefix because this file has no using for that
        /// namespace.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Client.Global.SecurityError))]
        [FaultContract(typeof(Client.Global.AccessError))]
        void Start(string id);

        /// <summary>
        /// No fault is declared for an unknown ID, so any other error reaches the client as an
        /// untyped FaultException.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(Client.Global.SecurityError))]
        [FaultContract(typeof(Client.Global.AccessError))]
        void Stop(string id);

        [OperationContract]
        [FaultContract(typeof(Client.Global.SecurityError))]
        [FaultContract(typeof(Client.Global.AccessError))]
        String[] GetServicesID();

        [OperationContract]
        [FaultContract(typeof(Client.Global.SecurityError))]
        [FaultContract(typeof(Client.Global.AccessError))]
        CommunicationState GetServiceState(string id);
    }
}
