/*
 * Calls the login and signal endpoints of a remote web service through a ProxyWrapperCreator. Each
 * method finds the interface method with its own name by reflection and reads that method's
 * WebInvokeAttribute. It passes the attribute, the stored address and any argument to UseService,
 * returning the typed result where there is one.
 */
using Proxy.Api.Login;
using Proxy.Api.Login.DTO;

namespace Proxy.Api.Implementation
{
    using Api.Factory;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.ServiceModel.Web;
    using GarsaVik.DTO;

    public class LoginClient : ILoginService, ISignalService
    {
        private readonly ProxyWrapperCreator _proxyWrapperCreator;
        private readonly string _uri;

        /// <summary>
        /// The address is kept and sent with every call, while the creator performs the actual
        /// request.
        /// </summary>
        public LoginClient(ProxyWrapperCreator proxyWrapperCreator, string address)
        {
            _proxyWrapperCreator = proxyWrapperCreator;
            _uri = address;
        }

        #region Implementation of ILoginService

        public Guid Login(LoginInfoDto loginInfoDto)
        {
            // The lookup relies on this method's name matching the interface method exactly.
            // Renaming only one side breaks the attribute lookup, and an overload would make
            // GetMethod ambiguous.
            return _proxyWrapperCreator.UseService<Guid>(typeof(ILoginService).GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _uri, loginInfoDto);
        }

        public LoginInfoExtResponseDto LoginExt(LoginInfoDto loginInfoDto)
        {
            return _proxyWrapperCreator.UseService<LoginInfoExtResponseDto>(typeof(ILoginService).GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _uri, loginInfoDto);
        }

        public void Logout()
        {
            _proxyWrapperCreator.UseService(typeof(ILoginService).GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _uri);
        }

        #endregion

        /// <summary>
        /// Resolved against ILoginService, so the attribute used is the one declared there under
        /// this name.
        /// </summary>
        public ErrorReportResponseDto ErrorReport(ErrorReportDto errorReportDto)
        {
            return _proxyWrapperCreator.UseService<ErrorReportResponseDto>(typeof(ILoginService).GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _uri, errorReportDto);
        }

        public void ErrorReportZip(ErrorReportZipDto dto)
        {
            _proxyWrapperCreator.UseService(typeof(ILoginService).GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _uri, dto);
        }

        public int GetAllSystemUsers()
        {
            return _proxyWrapperCreator.UseService<int>(typeof(ILoginService).GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _uri);
        }

        public SignalBaseDTO[] GetSignalsForCurrentUser()
        {
            // The service result comes back as a list and is copied into an array to match the
            // interface's return type.
            List<SignalBaseDTO> res = this._proxyWrapperCreator.UseService<List<SignalBaseDTO>>(typeof(ISignalService).GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _uri);
            return res.ToArray();
        }

        public void RemoveSignal(Guid signalId)
        {
            // Signal methods resolve against ISignalService instead, so their attributes come from
            // that interface.
            _proxyWrapperCreator.UseService(typeof(ISignalService).GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _uri, signalId);
        }

        public SignalBaseDTO CreateSignal(SignalBaseDTO signal)
        {
            return _proxyWrapperCreator.UseService<SignalBaseDTO>(typeof(ISignalService).GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                _uri, signal);
        }
    }
}
