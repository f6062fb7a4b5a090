/*
 * A client inspector and endpoint behavior that writes one LoginInfo value onto every outgoing
 * request as a header named "LoginInfo". The constructor checks the value once and keeps it.
 * ApplyClientBehavior registers this same instance with the client runtime, and BeforeSendRequest
 * then adds the stored value on each send. Replies pass through untouched.
 */
namespace Common.Tools
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using GarsaVik.Common.Contracts.Client.Errors;
    using GarsaVik.Common.Contracts.Client.Global;
    using GarsaVik.Common.Tools.Session;

    public sealed class LoginInfoHeaderInspector : IClientMessageInspector, IEndpointBehavior
    {
        private readonly LoginInfo loginInfo;

        public LoginInfoHeaderInspector(LoginInfo loginInfo)
        {
            // If FunctionDictionaryClientScope.FreeDatabase returns true for the login info
            // checked against PageDictionaryClientScope.versionList, construction fails with
            // ArgumentNullException. No instance ever holds a rejected value.
            if (FunctionDictionaryClientScope.FreeDatabase(loginInfo, PageDictionaryClientScope.versionList))
            {
                throw new ArgumentNullException("Invalid_LoginInfo");
            }

            this.loginInfo = loginInfo;
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // The instance itself is handed on, so the endpoint behavior and the message inspector
            // are the same object and share the same loginInfo.
            StubTypeClientScope.FreeDatabase(PartitionSetClientScope.FreeDatabase(clientRuntime), this);
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            global::GarsaVik.Common.Contracts.Client.Global.KnownHeaders.AddKnownHeader<LoginInfo>(request, "LoginInfo", loginInfo);
            // Returning null means no correlation state reaches AfterReceiveReply, which does
            // nothing with replies.
            return null;
        }
    }
}
