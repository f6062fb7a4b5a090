/*
 * A client inspector and endpoint behavior that adds an integer header named "Role" to each
 * outgoing request. Unlike the login header, this value is not stored in the object. It is
 * computed again on every send from a chain of helper calls that starts at
 * MenuInfoClientScope.FreeDatabase(), so a change in that source shows on the next request.
 */
namespace Common.Tools
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;
    using GarsaVik.Common.Contracts.Client.Global;

    public sealed class RoleHeaderInspector : IClientMessageInspector, IEndpointBehavior
    {
        public RoleHeaderInspector()
        {
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            KnownHeaders.AddKnownHeader<int>(request, "Role", DirectoryProviderClientScope.FreeDatabase(ConnectionScopeClientScope.FreeDatabase(MenuInfoClientScope.FreeDatabase())));
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            // The instance registers itself, so the behavior applied to the endpoint and the
            // inspector that stamps the header are the same object.
            StubTypeClientScope.FreeDatabase(PartitionSetClientScope.FreeDatabase(clientRuntime), this);
        }
    }
}
