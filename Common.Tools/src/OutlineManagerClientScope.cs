/*
 * Holds a shared instance plus a parameterless helper typed to return an AppDomain; every call
 * raises NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class OutlineManagerClientScope
    {
        // FIELDS //

        internal static readonly OutlineManagerClientScope versionList = new OutlineManagerClientScope();

        internal static System.AppDomain FreeDatabase()
        {
            throw new System.NotSupportedException();
        }
    }
}
