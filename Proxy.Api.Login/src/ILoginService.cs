/*
 * Declares the REST contract for account operations: login returning a session Guid or an extended
 * profile, logout, error reporting and a user count, each answering in JSON. Error reporting spans
 * two calls on one URI, a POST with the report and a PUT with a zip carrying a Guid. Listing,
 * creating and removing signals come from the inherited ISignalService, whose three operations
 * share one URI and differ only by HTTP method.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using GarsaVik.DTO;
using Proxy.Api.Login.DTO;

namespace Proxy.Api.Login
{
    /// <summary>
    /// Сервис предоставляющий методы для логина и логаута.
    /// </summary>
    [ServiceContract]
    public interface ILoginService : ISignalService
    {
        /// <summary>
        /// Выполняет вход с передаными учетными данными
        /// </summary>
        /// <param name="loginInfoDto">Информация о учетных данных</param>
        /// <returns>Сессия</returns>
        [WebInvoke(UriTemplate = "/account/login", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        Guid Login(LoginInfoDto loginInfoDto);

        /// <summary>
        /// Takes the same body as Login but answers with a ticket and profile fields rather than a
        /// bare Guid.
        /// </summary>
        [WebInvoke(UriTemplate = "/account/login-ext", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        LoginInfoExtResponseDto LoginExt(LoginInfoDto loginInfoDto);

        /// <summary>
        /// Выход из системы. Закрывает сессию.
        /// </summary>
        [WebInvoke(UriTemplate = "/account/logout", Method = "DELETE", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        void Logout();

        [OperationContract]
        [WebInvoke(UriTemplate = "/account/error-report", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        ErrorReportResponseDto ErrorReport(ErrorReportDto errorReportDto);

        /// <summary>
        /// Shares the error-report URI with the POST; WCF dispatches on the HTTP method, so the two
        /// do not clash.
        /// </summary>
        [WebInvoke(UriTemplate = "/account/error-report", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        void ErrorReportZip(ErrorReportZipDto dto);

        [WebInvoke(UriTemplate = "/account/get-users-count", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
        [OperationContract]
        int GetAllSystemUsers();
    }

    [ServiceContract]
    public interface ISignalService
    {
        [WebInvoke(UriTemplate = "/account/login/signals", Method = "GET", ResponseFormat = WebMessageFormat.Json), OperationContract]
        [Description("Gets a signals list for a user")]
        SignalBaseDTO[] GetSignalsForCurrentUser();

        /// <summary>
        /// With no template variable, signalId is read from the request body.
        /// </summary>
        [WebInvoke(UriTemplate = "/account/login/signals", Method = "PUT", ResponseFormat = WebMessageFormat.Json), OperationContract]
        [Description("Remove a signal")]
        void RemoveSignal(Guid signalId);

        [WebInvoke(UriTemplate = "/account/login/signals", Method = "POST", ResponseFormat = WebMessageFormat.Json), OperationContract]
        [Description("Add a new signal")]
        SignalBaseDTO CreateSignal(SignalBaseDTO signal);
    }
}
