/*
 * Defines a WCF service contract exposed over web HTTP with JSON responses. A caller registers a
 * ticket Guid, lists accounts for a ticket, logs into an account with credentials, and reads a
 * user count. Three of the operations share the "/accounts/" template and differ only by HTTP
 * method: POST, PUT and GET.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using GarsaVik.Common.Contracts.Client.AMS;

namespace GarsaVik.Common.Contracts.Client.AMS
{
    [ServiceContract]
    public interface IProxyMentorSevice
    {
        /// <summary>
        /// With no UriTemplate, the web binding addresses this POST by the operation name,
        /// CreateTicket.
        /// </summary>
        [OperationContract]
        [WebInvoke( Method = "POST", ResponseFormat = WebMessageFormat.Json )]
        void CreateTicket(Guid ticket);

        [OperationContract]
        [WebInvoke( Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/accounts/" )]
        List<AccountInfoShortOutputDTO> GetAllAccounts(Guid ticket);

        [OperationContract]
        [WebInvoke( Method = "PUT", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/accounts/" )]
        AccountInfoOutputDTO LoginIntoAccount(CredentialsGuid credentials);

        [OperationContract]
        [WebInvoke( Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/accounts/" )]
        int GetAllSystemUsers();
    }
}
