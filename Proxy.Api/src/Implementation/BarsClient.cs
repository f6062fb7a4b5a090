/*
 * Implements the bars service over REST by delegating every method to the shared
 * ProxyWrapperCreator. Each method takes its own name from MethodBase.GetCurrentMethod and finds
 * the IBarsService method of that name. It then passes that method's WebInvokeAttribute, the
 * service address and its argument to Execute<T>, which builds the request from the attribute's
 * UriTemplate and Method. Each method name must therefore match an interface method exactly, and
 * the response body is parsed as the method's return type.
 */
namespace Proxy.Api.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Bars;
    using Bars.DTO;
    using Factory;

    public class BarsClient : IBarsService
    {
        private readonly ProxyWrapperCreator _proxyWrapperCreator;

        private readonly string _address;

        /// <summary>
        /// Lookups run against the interface, not this class, so the attributes come from the
        /// IBarsService declarations. GetMethod throws AmbiguousMatchException if the name is
        /// overloaded there.
        /// </summary>
        private readonly Type _myInterface = typeof(IBarsService);

        public BarsClient(ProxyWrapperCreator proxyWrapperCreator, string address)
        {
            _proxyWrapperCreator = proxyWrapperCreator;
            _address = address;
        }

        /// <summary>
        /// No startIndex is passed by any method here, so any {startIndex} placeholder in a
        /// template is removed.
        /// </summary>
        public byte[] GetBarsPack(BarGetDto input)
        {
            // For byte[] results the JSON body is read by DataContractJsonSerializer, which
            // expects a byte array as a JSON array of numbers.
            return _proxyWrapperCreator.Execute<byte[]>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, input);
        }

        public byte[] GetAskBarsPack(BarGetDto input)
        {
            return _proxyWrapperCreator.Execute<byte[]>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, input);
        }

        public byte[] GetBarsPackByPeriod(PeriodBarGetDto input)
        {
            return _proxyWrapperCreator.Execute<byte[]>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, input);
        }

        public byte[] GetAskBarsPackByPeriod(PeriodBarGetDto input)
        {
            return _proxyWrapperCreator.Execute<byte[]>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, input);
        }

        public List<BarDto> GetBars(BarGetDto input)
        {
            return _proxyWrapperCreator.Execute<List<BarDto>>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, input);
        }

        public BarDto GetBuildingBar(BarBuildDto input)
        {
            return _proxyWrapperCreator.Execute<BarDto>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, input);
        }

        /// <summary>
        /// The array argument is serialized as a JSON array body.
        /// </summary>
        public List<BarsBuildDto> GetBuildingBars(BarBuildDto[] input)
        {
            return _proxyWrapperCreator.Execute<List<BarsBuildDto>>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, input);
        }

        public List<BarChangedDto> GetBarChanges(BarChangesItemDto input)
        {
            return _proxyWrapperCreator.Execute<List<BarChangedDto>>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, input);
        }

        public BarTimestampDto GetLastChange()
        {
            // A null input means the request carries only the headers and no body.
            return _proxyWrapperCreator.Execute<BarTimestampDto>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, null);
        }

        public List<DateTimeRangeDto> GetHolydays()
        {
            return _proxyWrapperCreator.Execute<List<DateTimeRangeDto>>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, null);
        }

        public List<QuoteDto> GetLastTicks()
        {
            return _proxyWrapperCreator.Execute<List<QuoteDto>>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, null);
        }
        
        /// <summary>
        /// The ask variants differ from their counterparts only in the interface method, and hence
        /// the attribute, they resolve to.
        /// </summary>
        public List<BarDto> GetAskBars(BarGetDto input)
        {
            return _proxyWrapperCreator.Execute<List<BarDto>>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, input);
        }

        public List<BarsBuildDto> GetBuildingAskBars(BarBuildDto[] input)
        {
            return _proxyWrapperCreator.Execute<List<BarsBuildDto>>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, input);
        }

        public List<BarChangedDto> GetAskBarChanges(BarChangesItemDto input)
        {
            return _proxyWrapperCreator.Execute<List<BarChangedDto>>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, input);
        }
    }
}
