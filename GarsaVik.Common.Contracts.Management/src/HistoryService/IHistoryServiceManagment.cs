/*
 * Declares the WCF service contract for maintaining historical price bars. It edits one bar, adds
 * day bars as an array, commits or rolls back bar loading through separate parameterless calls,
 * and reads the earliest bar time for an instrument.
 */
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.HistoryService;
using System.ServiceModel;
using GarsaVik.Common.Infrastructure.Interfaces.Global;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.HistoryService {

    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Management.HistoryService")]
    public interface IHistoryServiceManagment {

        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        void UpdateBar(BarDTO bar, UpdateKind kind);

        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        void AddDayBars(BarDTO[] bars);

        /// <summary>
        /// Takes no arguments, so the call itself names no bars or instrument. It is the only
        /// operation here that declares UpdateError.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(AccessError))]
        void CommitBarsLoading();

        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        void RollbackBarsLoading();

        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        System.DateTime GetMinBarTime(System.Guid instrumentID);
    }
}
