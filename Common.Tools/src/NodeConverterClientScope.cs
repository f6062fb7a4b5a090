/*
 * Holds a shared instance plus a helper that reads the hour, 0 to 23, of a DateTime; 14:30 gives
 * 14.
 */
namespace Common.Tools
{
    internal sealed class NodeConverterClientScope
    {
        // FIELDS //

        internal static readonly NodeConverterClientScope versionList = new NodeConverterClientScope();

        internal static int FreeDatabase(ref System.DateTime versionList)
        {
            return versionList.Hour;
        }
    }
}
