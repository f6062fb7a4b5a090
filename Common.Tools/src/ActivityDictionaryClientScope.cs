/*
 * Returns the Behaviors collection of a WCF ServiceEndpoint, which is the endpoint's own
 * collection, so behaviors added to it, for example through DeploymentEditorClientScope, apply to
 * that endpoint.
 */
using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class ActivityDictionaryClientScope
    {
        protected internal static readonly ActivityDictionaryClientScope versionList;

        internal static System.Collections.Generic.KeyedByTypeCollection<System.ServiceModel.Description.IEndpointBehavior> FreeDatabase(System.ServiceModel.Description.ServiceEndpoint versionList)
        {
            return versionList.Behaviors;
        }
    }
}
