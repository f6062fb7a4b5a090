/*
 * Writes and checks an integer "SessionID" header on both ends of a channel. On the client, each
 * request is stamped and each reply must carry the same id. On the service, each incoming request
 * is checked and each outgoing reply is stamped. ApplyClientBehavior and ApplyDispatchBehavior
 * both register this one instance, so both roles read the same SessionID field, and a change to it
 * affects every later message.
 */
namespace Common.Tools
{
    using System.Diagnostics.Contracts;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Dispatcher;
    using System.ServiceModel.Description;
    using GarsaVik.Common.Contracts.Client.Global;
    using GarsaVik.Common.Tools.Session;
    using GarsaVik.Common.Tools.WCF;
    using GarsaVik.Common.Contracts.Client;

    public sealed class SessionIdInspector : IClientMessageInspector, IDispatchMessageInspector, IEndpointBehavior
    {
        private int sessionID = 0;

        public SessionIdInspector(int sessionID)
        {
            this.SessionID = sessionID;
        }

        /// <summary>
        /// Returns quietly only when the header is found and equals SessionID. A missing header and
        /// a different id both throw WrongSessionIDException; when the header is missing, the
        /// exception carries whatever value FindKnownHeader left in the out parameter.
        /// </summary>
        private void ValidateSessionID(Message message)
        {
            int sid;
            if (global::GarsaVik.Common.Contracts.Client.Global.KnownHeaders.FindKnownHeader<int>(message, "SessionID", out sid))
            {
                if (sid == this.SessionID)
                    return;
            }
            throw new WrongSessionIDException(sid);
        }
        public int SessionID
        {
            get { return sessionID; }
            // Every store, including the one from the constructor, goes by reference through
            // ToolbarClientScope.FreeDatabase rather than a direct assignment.
            set { ToolbarClientScope.FreeDatabase(ref sessionID, value); }
        }

        #region IClientMessageInspector Members

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // On the client, a reply with a missing or different id throws here, before the caller
            // receives the result.
            this.ValidateSessionID(reply);
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            global::GarsaVik.Common.Contracts.Client.Global.KnownHeaders.AddKnownHeader<int>(request, "SessionID", this.SessionID);
            return null;
        }

        #endregion

        #region IDispatchMessageInspector Members

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            // On the service, a request with a missing or different id throws before the operation
            // is dispatched.
            this.ValidateSessionID(request);

            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            // The service stamps its own SessionID on the reply, and the client's
            // AfterReceiveReply then compares that id against its own value.
            global::GarsaVik.Common.Contracts.Client.Global.KnownHeaders.AddKnownHeader<int>(reply, "SessionID", this.SessionID);
        }

        #endregion

        #region IEndpointBehavior Members

        public void AddBindingParameters(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Channels.BindingParameterCollection bindingParameters)
        {
            
        }

        public void ApplyClientBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.ClientRuntime clientRuntime)
        {
            StubTypeClientScope.FreeDatabase(PartitionSetClientScope.FreeDatabase(clientRuntime), this);
        }

        public void ApplyDispatchBehavior(System.ServiceModel.Description.ServiceEndpoint endpoint, System.ServiceModel.Dispatcher.EndpointDispatcher endpointDispatcher)
        {
            ToolbarEditorClientScope.FreeDatabase(ViewContextClientScope.FreeDatabase(PcitureScopeClientScope.FreeDatabase(endpointDispatcher)), this);
        }

        public void Validate(System.ServiceModel.Description.ServiceEndpoint endpoint)
        {

        }

        #endregion
    }
}
