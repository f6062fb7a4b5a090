/*
 * Implements login, error-report and signal calls over REST through the shared
 * ProxyWrapperCreator. Each method resolves the interface method of its own name and passes its
 * WebInvokeAttribute and argument to Execute. Login and report calls resolve on ILoginService, and
 * signal calls on ISignalService. Both groups use the same address, and every request carries the
 * creator's current session headers.
 */
namespace Proxy.Api.Implementation
{
    using System;
    using System.Reflection;

    using GarsaVik.DTO;

    using Login;
    using Login.DTO;

    using Factory;

    public class LoginClient : ILoginService, ISignalService
    {
        private readonly ProxyWrapperCreator _proxyWrapperCreator;
        private readonly string _address;

        private readonly Type _myInterface = typeof(ILoginService);

        /// <summary>
        /// The signal methods resolve through this type, since their attributes are read from the
        /// ISignalService declarations.
        /// </summary>
        private readonly Type _myInterfaceSignal = typeof(ISignalService);

        public LoginClient(ProxyWrapperCreator proxyWrapperCreator, string address)
        {
            _proxyWrapperCreator = proxyWrapperCreator;
            _address = address;
        }

        /// <summary>
        /// The Guid is only returned; nothing in this method stores it on the creator.
        /// </summary>
        public Guid Login(LoginInfoDto loginInfoDto)
        {
            return _proxyWrapperCreator.Execute<Guid>(
                _myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(),
                _address,
                loginInfoDto);
        }

        public LoginInfoExtResponseDto LoginExt(LoginInfoDto loginInfoDto)
        {
            return _proxyWrapperCreator.Execute<LoginInfoExtResponseDto>(
                _myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(),
                _address,
                loginInfoDto);
        }

        public void Logout()
        {
            // Uses the void Execute, which also stores a session id that the server returns here.
            _proxyWrapperCreator.Execute(
                _myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(),
                _address,
                null);
        }

        public ErrorReportResponseDto ErrorReport(ErrorReportDto errorReportDto)
        {
            return _proxyWrapperCreator.Execute<ErrorReportResponseDto>(
                _myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(),
                _address,
                errorReportDto);
        }

        /// <summary>
        /// The void Execute checks only the status and discards any response body.
        /// </summary>
        public void ErrorReportZip(ErrorReportZipDto dto)
        {
            _proxyWrapperCreator.Execute(
                _myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(),
                _address,
                dto);
        }

        public int GetAllSystemUsers()
        {
            return _proxyWrapperCreator.Execute<int>(_myInterface.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, null);
        }

        public SignalBaseDTO[] GetSignalsForCurrentUser()
        {
            // The body is read as a List and then copied to an array to fit the interface's return
            // type.
            var retVal = _proxyWrapperCreator.Execute<System.Collections.Generic.List<SignalBaseDTO>>(_myInterfaceSignal.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, null);
            return retVal.ToArray();
        }

        public void RemoveSignal(Guid signalId)
        {
            // The Guid itself is the body, and DataContractJsonSerializer writes it as a quoted
            // JSON string.
            _proxyWrapperCreator.Execute(_myInterfaceSignal.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(), _address, signalId);
        }

        public SignalBaseDTO CreateSignal(SignalBaseDTO signal)
        {
            return _proxyWrapperCreator.Execute<SignalBaseDTO>(_myInterfaceSignal.GetMethod(MethodBase.GetCurrentMethod().Name).GetCustomAttribute<System.ServiceModel.Web.WebInvokeAttribute>(),
                _address, signal);
        }
    }
}
