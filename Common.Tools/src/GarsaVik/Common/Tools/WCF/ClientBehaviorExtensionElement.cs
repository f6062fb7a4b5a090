/*
 * A configuration extension element that lets a config file attach ClientInspectorBehavior for a
 * chosen inspector type. CreateBehavior returns a new behavior on each call. BehaviorType reports
 * the same closed generic type, which keeps the two consistent.
 */
namespace GarsaVik.Common.Tools.WCF
{
    using System;
    using System.ServiceModel;
    using System.ServiceModel.Configuration;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    public class ClientBehaviorExtensionElement<TInspector> : BehaviorExtensionElement where TInspector : class, IClientMessageInspector, new()
    {
        protected override object CreateBehavior()
        {
            return new global::Common.Tools.ClientInspectorBehavior<TInspector>();
        }

        public override Type BehaviorType
        {
            get
            {
                return typeof(global::Common.Tools.ClientInspectorBehavior<TInspector>);
            }
        }
    }
}
