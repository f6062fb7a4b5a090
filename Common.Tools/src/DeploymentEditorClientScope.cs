/*
 * Adds an endpoint behavior to a KeyedByTypeCollection, which keys each item by its concrete type,
 * so adding a second behavior of the same type throws ArgumentException.
 */
namespace Common.Tools
{
    internal sealed class DeploymentEditorClientScope
    {
        protected internal static readonly DeploymentEditorClientScope versionList;

        internal static void FreeDatabase(System.Collections.Generic.KeyedByTypeCollection<System.ServiceModel.Description.IEndpointBehavior> versionList, System.ServiceModel.Description.IEndpointBehavior previousOutput)
        {
            versionList.Add(previousOutput);
        }
    }
}
