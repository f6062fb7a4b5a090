/*
 * Holds a shared instance plus a helper that reads the hour of a DateTime, e.g. 09:15 gives 9.
 */
namespace Common.Tools
{
    internal sealed class OutlineCollectionClientScope
    {
        // FIELDS //

        internal static readonly OutlineCollectionClientScope versionList = new OutlineCollectionClientScope();

        internal static int FreeDatabase(ref System.DateTime versionList)
        {
            return versionList.Hour;
        }
    }
}
