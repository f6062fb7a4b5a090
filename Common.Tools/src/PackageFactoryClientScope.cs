/*
 * Holds a shared instance plus a parameterless helper returning object; every call raises
 * NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class PackageFactoryClientScope
    {
        // FIELDS //

        internal static readonly PackageFactoryClientScope versionList = new PackageFactoryClientScope();

        internal static object FreeDatabase()
        {
            throw new System.NotSupportedException();
        }
    }
}
