/*
 * An endpoint behavior that acts only on the client side. Each time it is applied, it builds a new
 * TInspector through the type's parameterless constructor. It passes the client runtime through
 * PartitionSetClientScope.FreeDatabase and hands that result, with the new inspector, to
 * StubTypeClientScope.FreeDatabase. The validate, binding and dispatch hooks do nothing.
 */
namespace Common.Tools
{
    using System;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Dispatcher;
    using System.ServiceModel;
    using System.ServiceModel.Description;
    using System.ServiceModel.Channels;
    using GarsaVik.Common.Contracts.Client.Global;

    internal sealed class ClientInspectorBehavior<TInspector> : IEndpointBehavior where TInspector : class, IClientMessageInspector, new()
    {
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
            // Activator.CreateInstance runs on every call, so each endpoint the behavior is
            // applied to gets its own inspector object and shares no inspector state with other
            // endpoints.
            StubTypeClientScope.FreeDatabase(PartitionSetClientScope.FreeDatabase(clientRuntime), Activator.CreateInstance<TInspector>());
        }
    }
}
