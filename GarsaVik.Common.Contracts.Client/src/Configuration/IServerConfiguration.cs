using System;
using System.ServiceModel;

using GarsaVik.Common.Contracts.Client.DTO;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Infrastructure.Interfaces.Alerts;

namespace GarsaVik.Common.Contracts.Client.Configuration
{
    /// <summary>
    /// Every operation can fault with SecurityError or AccessError. Callers should handle both
    /// before the operation-specific faults.
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Client.Configuration")]
    public interface IServerConfiguration
    {
        /// <summary>
        /// Возвращает версию сервера
        /// </summary>
        /// <returns>Версия сервера</returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        string Version();

        /// <summary>
        /// Возвращает поддерживаемые культуры
        /// LCID
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        int[] SupoportedCulures();

        /// <summary>
        /// Возвращает идентификатор временой зоны сервера
        /// </summary>
        /// <returns>Идентификатор временой зоны сервера</returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        string TimezoneID();

        /// <summary>
        /// Возвращает расписания торгов
        /// </summary>
        /// <param name="from">Начало перриода</param>
        /// <param name="to">Конец периода</param>
        /// <returns>Расписание торгов</returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        [FaultContract(typeof(AccessError))]
        TradeSession[] TradeSessions(DateTime from, DateTime to);

        /// <summary>
        /// Возвращает список инструментов
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        InstrumentDTO[] GetInstruments();

        /// <summary>
        /// Возвращает список категорий инструментов
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        InstrumentsCategoryDTO[] GetInstrumentsCategories();

        /// <summary>
        /// Возвращает локализованные имена для категорий инструментов
        /// </summary>
        /// <returns>Список локализованных имен для категорий инструментов </returns>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        InstrumentsCategoryLocalizationDTO[] GetInstrumentsCategoriesLocalizations();

        /// <summary>
        /// Регистрирует сессию, идентификатор сеанса, идентификатор устройства и Ip адресс устройства
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullError))]
        void Authenticate(Guid idSession, string idDevice, string ipAdress);

        /// <summary>
        /// Отправить оповещение пользовательским клиентам
        /// </summary>        
        /// <param name="caption">Заголовок</param>
        /// <param name="text">Текст</param>
        /// <param name="type">Тип</param>
        /// <param name="priority">Приоритет</param>
        /// <param name="time">Время отправки</param>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullError))]
        void SendAlert(string caption, string text, AlertCategory type, AlertPriority priority, DateTime time);

        /// <summary>
        /// Возвращает список локаций
        /// </summary>
        /// <param name="parentID">Идентификатор родительской локации</param>
        [OperationContract]
        [FaultContract(typeof(SecurityError))]
        [FaultContract(typeof(AccessError))]
        [FaultContract(typeof(ArgumentNullError))]
        LocationDTO[] GetLocations(Guid parentID);
    }
}
