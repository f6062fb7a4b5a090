/*
 * Holds a shared instance plus a helper that formats an int using the culture rules of the given
 * format provider, e.g. 1234 gives "1234".
 */
namespace Common.Tools
{
    internal sealed class PackageQueueClientScope
    {
        // FIELDS //

        internal static readonly PackageQueueClientScope versionList = new PackageQueueClientScope();

        internal static string FreeDatabase(ref int versionList, System.IFormatProvider previousOutput)
        {
            return versionList.ToString(previousOutput);
        }
    }
}
