using Proxy.Api.Bars;
using Proxy.Api.Bars.DTO;
using Proxy.Api.Constants;
using Proxy.Api.Factory;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Proxy.Api.Implementation
{
    /// <summary>
    /// Класс реализации сервиса работы с барами
    /// </summary>
    public class BarsClient : IBarsService
    {
        /// <summary>
        /// Обертка для работы с сервисом
        /// </summary>
        private readonly ProxyWrapperCreator _proxyWrapperCreator;

        /// <summary>
        /// Адрес сервиса
        /// </summary>
        private readonly string _address;

        /// <summary>
        /// Интерфейс сервиса, с методов которого читаются атрибуты WebInvoke
        /// </summary>
        private readonly Type _type = typeof (IBarsService);

        /// <summary>
        /// Конструктор сервиса
        /// </summary>
        /// <param name="proxyWrapperCreator">Обертка для работы с сервисом</param>
        /// <param name="address">Адрес сервиса</param>
        public BarsClient(ProxyWrapperCreator proxyWrapperCreator, string address)
        {
            // The address and wrapper are stored as given; every call below sends to this same
            // address.
            _proxyWrapperCreator = proxyWrapperCreator;
            _address = address;
        }

        /// <summary>
        /// Получить бары для текущего контекста
        /// </summary>
        /// <param name="input">Входные параметры метода</param>
        /// <returns>Возвращает бары для текущего контекста</returns>
        public byte[] GetBarsPack(BarGetDto input)
        {
            // Each call looks up the WebInvoke attribute on the method with the current method's
            // name, so the public method name must match the one declared with that attribute; a
            // renamed method gets a null attribute.
            return _proxyWrapperCreator.StartMethod<byte[]>(
                _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                _address, input, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить бары для текущего контекста
        /// </summary>
        /// <param name="input">Входные параметры метода</param>
        /// <returns>Возвращает бары для текущего контекста</returns>
        public byte[] GetAskBarsPack(BarGetDto input)
        {
            // Same as GetBarsPack but for ask bars; the result is a compressed pack to be read
            // with DeserializeBarsPack.
            return _proxyWrapperCreator.StartMethod<byte[]>(
                _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                _address, input, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить бары для текущего контекста
        /// </summary>
        /// <param name="input">Входные параметры метода</param>
        /// <returns>Возвращает бары для текущего контекста</returns>
        public byte[] GetBarsPackByPeriod(PeriodBarGetDto input)
        {
            return _proxyWrapperCreator.StartMethod<byte[]>(
                _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                   _address, input, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить бары за период по графику закрытия
        /// </summary>
        /// <param name="input">Входные параметры метода</param>
        /// <returns>Возвращает бары для текущего контекста</returns>
        public byte[] GetAskBarsPackByPeriod(PeriodBarGetDto input)
        {
            return _proxyWrapperCreator.StartMethod<byte[]>(
                _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                _address, input, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить бары для текущего контекста
        /// </summary>
        /// <param name="input">Входные параметры метода</param>
        /// <returns>Возвращает бары для текущего контекста</returns>
        public List<BarDto> GetBars(BarGetDto input)
        {
            return _proxyWrapperCreator.StartMethod<List<BarDto>>(
                 _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                 _address, input, ClientInfo.AppGuid);
        }


        /// <summary>
        /// Получить строящийся бар
        /// </summary>
        /// <param name="input">Входные параметры метода</param>
        /// <returns>Возвращает строящийся бар</returns>
        public BarDto GetBuildingBar(BarBuildDto input)
        {
            return _proxyWrapperCreator.StartMethod<BarDto>(
                 _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                 _address, input, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить бары всех сущностей
        /// </summary>
        /// <param name="input">Входные параметры метода</param>
        /// <returns>Возвращает бары для текущего контекста</returns>
        public List<BarsBuildDto> GetBuildingBars(BarBuildDto[] input)
        {
            return _proxyWrapperCreator.StartMethod<List<BarsBuildDto>>(
              _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                 _address, input, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить изменения бара
        /// </summary>
        /// <param name="input">Входные параметры метода</param>
        /// <returns>Возвращает изменения бара</returns>
        public List<BarChangedDto> GetBarChanges(BarChangesItemDto input)
        {
            return _proxyWrapperCreator.StartMethod<List<BarChangedDto>>(
                 _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                 _address, input, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить изменения бара
        /// </summary>
        /// <param name="input">Входные параметры метода</param>
        /// <returns>Возвращает изменения бара</returns>
        public List<BarChangedDto> GetAskBarChanges(BarChangesItemDto input)
        {
            return _proxyWrapperCreator.StartMethod<List<BarChangedDto>>(
                 _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                 _address, input, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить время последнего изменения бара
        /// </summary>
        /// <returns>Возвращает время последнего изменения бара</returns>
        public BarTimestampDto GetLastChange()
        {
            // Methods without input pass null as the request body.
            return _proxyWrapperCreator.StartMethod<BarTimestampDto>(
                _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                _address, null, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить выходные
        /// </summary>
        /// <returns>Возвращает выходные</returns>
        public List<DateTimeRangeDto> GetHolydays()
        {
            return _proxyWrapperCreator.StartMethod<List<DateTimeRangeDto>>(
                   _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                _address, null, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить последние котировки
        /// </summary>
        /// <returns>Возвращает последние котировки</returns>
        public List<QuoteDto> GetLastTicks()
        {
            return _proxyWrapperCreator.StartMethod<List<QuoteDto>>(
                   _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                   _address, null, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить аск-бары для текущего контекста
        /// </summary>
        /// <param name="input">Входные параметры метода</param>
        /// <returns>Возвращает аск-бары для текущего контекста</returns>
        public List<BarDto> GetAskBars(BarGetDto input)
        {
            return _proxyWrapperCreator.StartMethod<List<BarDto>>(
                   _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                   _address, input, ClientInfo.AppGuid);
        }

        /// <summary>
        /// Получить бары всех сущностей
        /// </summary>
        /// <param name="input">Входные параметры метода</param>
        /// <returns>Возвращает бары для текущего контекста</returns>
        public List<BarsBuildDto> GetBuildingAskBars(BarBuildDto[] input)
        {
            return _proxyWrapperCreator.StartMethod<List<BarsBuildDto>>(
                  _type.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                 _address, input, ClientInfo.AppGuid);
        }

        public Dictionary<Guid, List<BarDto>> GetAskBarsMobile(BarGetMobileDto input)
        {
            // Mobile variants are not supported by this client and always throw.
            throw new NotSupportedException();
        }

        public Dictionary<Guid, List<BarDto>> GetBarsMobile(BarGetMobileDto input)
        {
            throw new NotSupportedException();
        }
    }
}
