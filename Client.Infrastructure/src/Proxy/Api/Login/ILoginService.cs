/*
 * WCF REST contract for login, logout, error reports, user counts and signals, with JSON
 * responses. ILoginService inherits ISignalService, so one service exposes both operation sets. No
 * RequestFormat is set, so request bodies use WCF's default format.
 */
using System;
using System.ComponentModel;
using System.ServiceModel;
using System.ServiceModel.Web;
using GarsaVik.DTO;
using Proxy.Api.Login.DTO;

namespace Proxy.Api.Login
{
  [ServiceContract]
  public interface ILoginService : ISignalService
  {
    [OperationContract]
    [WebInvoke(UriTemplate = "/account/login", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    Guid Login(LoginInfoDto loginInfoDto);

    [OperationContract]
    [WebInvoke(UriTemplate = "/account/login-ext", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    LoginInfoExtResponseDto LoginExt(LoginInfoDto loginInfoDto);

    [OperationContract]
    [WebInvoke(UriTemplate = "/account/logout", Method = "DELETE", ResponseFormat = WebMessageFormat.Json)]
    void Logout();

    [OperationContract]
    [WebInvoke(UriTemplate = "/account/error-report", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    ErrorReportResponseDto ErrorReport(ErrorReportDto errorReportDto);

    /// <summary>
    /// This shares its UriTemplate with ErrorReport, and WCF tells the two apart only by the HTTP
    /// method. Changing either verb to match the other would make the routes collide.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/account/error-report", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
    void ErrorReportZip(ErrorReportZipDto dto);

    /// <summary>
    /// A GET with no parameters that returns a bare int count.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/account/get-users-count", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
    int GetAllSystemUsers();

  }

  [ServiceContract]
  public interface ISignalService
  {
    [OperationContract]
    [WebInvoke(UriTemplate = "/account/login/signals", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
    [Description("Gets a signals list for a user")]
    SignalBaseDTO[] GetSignalsForCurrentUser();

    /// <summary>
    /// Create, list and remove all use one path, chosen by POST, GET and PUT. The removal takes the
    /// signal Guid as the PUT body.
    /// </summary>
    [OperationContract]
    [WebInvoke(UriTemplate = "/account/login/signals", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
    [Description("Remove a signal")]
    void RemoveSignal(Guid signalId);

    [OperationContract]
    [WebInvoke(UriTemplate = "/account/login/signals", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
    [Description("Add a new signal")]
    SignalBaseDTO CreateSignal(SignalBaseDTO signal);
  }

}
