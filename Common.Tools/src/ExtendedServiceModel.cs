/*
 * Replaces the standard data-contract serializer of a service operation with
 * GateClosingDataContractSerializer. When ServerClosingAttribute is placed on an operation, WCF
 * calls its behavior methods on the client proxy and on the dispatcher. Each of those calls
 * Replace, so both sides of the operation end up with the same serializer.
 * GateClosingServiceBehavior then answers every serializer request with one shared instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.Xml;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace Common.Tools
{
    public sealed class ServerClosingAttribute : Attribute,
                                                 IOperationBehavior
    {
        #region IOperationBehavior Members
        public void AddBindingParameters(OperationDescription description, BindingParameterCollection parameters) {}

        public void ApplyClientBehavior(OperationDescription description, System.ServiceModel.Dispatcher.ClientOperation proxy)
        {
            Replace(description);
        }

        public void ApplyDispatchBehavior(OperationDescription description, System.ServiceModel.Dispatcher.DispatchOperation dispatch)
        {
            Replace(description);
        }

        public void Validate(OperationDescription description) {}
        #endregion

        /// <summary>
        /// Removing first leaves a single serializer behavior on the operation, so the original one
        /// does not stay next to the replacement.
        /// </summary>
        private static void Replace(OperationDescription description)
        {
            IOperationBehavior dataContractBehavior = description.Behaviors.Find<DataContractSerializerOperationBehavior>();
            if(dataContractBehavior != null)
            {
                description.Behaviors.Remove(dataContractBehavior);
            }

            description.Behaviors.Add(new GateClosingServiceBehavior(description));
        }
    }

    /// <summary>
    /// Derives from DataContractSerializerOperationBehavior so that WCF still asks it for
    /// serializers. It ignores the type, name, namespace and known types it is given.
    /// </summary>
    internal sealed class GateClosingServiceBehavior : DataContractSerializerOperationBehavior
    {
        #region Constructors
        public GateClosingServiceBehavior(OperationDescription description) : base(description) {}

        /// <summary>
        /// One static instance serves every operation and message, which works because the
        /// serializer holds no per-message state.
        /// </summary>
        private readonly static GateClosingDataContractSerializer serializer = new GateClosingDataContractSerializer();

        #region Overrides of DataContractSerializerOperationBehavior

        [System.Diagnostics.DebuggerStepThrough]
        public override XmlObjectSerializer CreateSerializer(Type type, string name, string ns,IList<Type> knownTypes)
        {
            return serializer;
        }

        [System.Diagnostics.DebuggerStepThrough]
        public override XmlObjectSerializer CreateSerializer(Type type, XmlDictionaryString name,XmlDictionaryString ns, IList<Type> knownTypes)
        {
            return serializer; 
        }
        #endregion
        #endregion
    } 
}
