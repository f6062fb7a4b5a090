using System;
using System.ServiceModel;

using GarsaVik.Common.Contracts.Client.DTO;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Infrastructure.Interfaces.History;

namespace GarsaVik.Common.Contracts.Client.HistoryService
{ 
    /// <summary>
    /// WCF контракт фасада сервиса истории
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Client.HistoryService")]
    public interface IHistoryService
    {
        /// <summary>
        /// Получить справочник баров
        /// </summary>
        /// <param name="fromUTC">Время начала запрашиваемого периода</param>
        /// <param name="toUTC">Время конца запрашиваемого периода</param>
        /// <param name="barType">Тип бара</param>
        /// <param name="instrumentID">ИД инструмента</param>
        /// <returns>Массив баров</returns>
        [OperationContract]
        [FaultContract(typeof(NotImplementedException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]        
        BarDTO[] GetBars(DateTime fromUTC, DateTime toUTC, BarPeriod barType, Guid instrumentID);

        /// <summary>
        /// Получить справочник баров с объединением по заданному усреднению
        /// </summary>
        /// <param name="fromUTC">Время начала запрашиваемого периода</param>
        /// <param name="toUTC">Время конца запрашиваемого периода</param>
        /// <param name="barType">Тип бара</param>
        /// <param name="instrumentID">ИД инструмента</param>
        /// <param name="summarizeBy">Усреднение</param>
        /// <returns>Массив баров</returns>
        [OperationContract]
        [FaultContract(typeof(NotImplementedException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentException))]
        BarDTO[] GetSummaryBars(DateTime fromUTC, DateTime toUTC, BarPeriod barType, Guid instrumentID, int summarizeBy);

        /// <summary>
        /// Получить справочник котировок
        /// </summary>
        /// <param name="fromUtc">Время начала запрашиваемого периода</param>
        /// <param name="toUtc">Время конца запрашиваемого периода</param>
        /// <param name="instrumentID">Идентификатор инструмента</param>
        /// <param name="startFrom">Индекс, начиная с которго требуется получить котировки</param>
        /// <returns>Массив котировок</returns>
        [OperationContract]
        [FaultContract(typeof(ArgumentException))]
        [FaultContract(typeof(NotImplementedException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(AccessError))]
        PacketDTO<TickDTO> GetTicksForPeriod(DateTime fromUtc, DateTime toUtc, Guid instrumentID, long startFrom);


        /// <summary>
        /// Получить строющийся бар
        /// </summary>
        /// <param name="instrumentID">Инструмент для бара</param>
        /// <param name="barType">Период бара</param>
        /// <param name="period">Количество периодов в оном баре</param>
        /// <param name="startFrom">Время котировки, с которой строится бар</param>
        /// <returns>Бар</returns>
        [OperationContract]
        [FaultContract(typeof(NotImplementedException))]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        BarDTO GetBuildingBar(Guid instrumentID, BarPeriod barType, int period, DateTime startFrom);

        /// <summary>
        /// Запрашивает измения по инструментам
        /// </summary>
        /// <param name="instrumentsID">Идентификаторы инструментов</param>
        /// <param name="timestamp">Timestamp инструментов</param>
        /// <param name="changeTime">Время изменения - время, начиная с которого требуется вернуть изменения.
        /// Например если время первого изменения по запрошенным барам 2013.10.26 13:22:45, а запрошены данные 
        /// с 2013.10.26 13:40:00, то для обновления баров нужно указать время 2013.10.26 13:40:00. Если в периоде
        /// не было изменений, то будут возвращены timestamp первоначально переданные для каждого бара
        /// Определяется автоматически, на сервере, если это значение не указывать</param>
        /// <returns>Запрощенные изменения или их отсуствие</returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(NotImplementedException))]
        BarChangedDTO[] GetBarChanges(Guid instrumentsID, byte[] timestamp, DateTime? changeTime = default(DateTime?));


        /// <summary>
        /// Запрашивает измения по инструментам
        /// </summary>
        /// <param name="instrumentID">Идентификаторы инструментов</param>
        /// <param name="timestamp">Timestamp инструментов. timestamp[i] описывает i-й инструмент из массива instrumentID</param>
        /// <param name="changeTime">Время изменения - время, начиная с которого требуется вернуть изменения.
        /// Например если время первого изменения по запрошенным барам 2013.10.26 13:22:45, а запрошены данные 
        /// с 2013.10.26 13:40:00, то для обновления баров нужно указать время 2013.10.26 13:40:00. Если в периоде
        /// не было изменений, то будут возвращены timestamp первоначально переданные для каждого бара
        /// Определяется автоматически, на сервере, если это значение не указывать</param>
        /// <returns>Запрощенные изменения или их отсуствие</returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeException))]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(NotImplementedException))]
        BarChangedDTO[] GetInstrumentsBarChanges(Guid[] instrumentID, byte[] timestamp, DateTime? changeTime = default(DateTime?));
    }
}
