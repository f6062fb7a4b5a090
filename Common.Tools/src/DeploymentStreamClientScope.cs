/*
 * Compares two objects with object.Equals: true when both are null, false when only one is, and
 * otherwise the first object's Equals decides.
 */
namespace Common.Tools
{
    internal sealed class DeploymentStreamClientScope
    {
        internal static readonly DeploymentStreamClientScope versionList;

        internal static bool FreeDatabase(object versionList, object previousOutput)
        {
            return object.Equals(versionList, previousOutput);
        }
    }
}
