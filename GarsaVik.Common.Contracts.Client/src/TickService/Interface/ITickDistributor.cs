using System;
using System.ServiceModel;

using GarsaVik.Common.Contracts.Client.DTO.Notifications;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.TickService.DTO;

namespace GarsaVik.Common.Contracts.Client.TickService.Interface
{
    /// <summary>
    /// WCF контракт сервиса котировок
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Client.TickService.Interface")]
    public interface ITickDistributor
    {
        /// <summary>
        /// Получить котировки по инструментам
        /// </summary>
        /// <param name="instrumentsID">Коды инструментов</param>
        /// <param name="lastReceivedTick">Id последнего тика полученного клиентом. Если значение &lt;= -1, то возвращается последняя котировка</param>
        /// <returns>Последние котировки по указанным инструментам</returns>
        [OperationContract]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(ArgumentNullError))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        TickInfoDTO[] GetTicks(Guid[] instrumentsID, long lastReceivedTick);

        /// <summary>
        /// Запрос крайних(прошедших) тиков
        /// </summary>
        /// <param name="instrumentsID">Инструменты</param>
        /// <param name="lastTickCount">Количество тиков</param>
        /// <returns>Крайние котировки</returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullError))]
        [FaultContract(typeof(EntityNotFound<Guid>))] 
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        TickInfoDTO[] GetLastTicks(Guid[] instrumentsID, int lastTickCount);
    }
}
