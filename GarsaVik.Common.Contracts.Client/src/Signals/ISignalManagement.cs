using System;
using System.ServiceModel;

using GarsaVik.Common.Contracts.Client.DTO.Signals;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Client.Signals
{
    /// <summary>
    /// WCF контракт для управления сигналами
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Client.Signals")]
    public interface ISignalManagement
    {
        /// <summary>
        /// Получить все сигналы из базы данных для текущего пользователя
        /// </summary>
        /// <returns>Массив сигналов.</returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        SignalBaseDTO[] GetSignalsForCurrentUser();

        /// <summary>
        /// Удалить запись о сигнале с указанным Id.
        /// </summary>
        /// <param name="signalId">дентификатор удаляемого сигнала</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(NotSupportedException))]
        [FaultContract(typeof(AccessError))]
        void RemoveSignal(Guid signalId);

        /// <summary>
        ///  Создать новый сигнал.
        /// </summary>
        /// <param name="signal">Информациия о создаваемом сигнале</param>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        SignalBaseDTO CreateSignal(SignalBaseDTO signal);
    }
}
