/*
 * Holds a shared instance plus a helper that reads the month, 1 to 12, of a DateTime, e.g. March
 * gives 3.
 */
namespace Common.Tools
{
    internal sealed class ReferenceManagerClientScope
    {
        // FIELDS //

        internal static readonly ReferenceManagerClientScope versionList = new ReferenceManagerClientScope();

        internal static int FreeDatabase(ref System.DateTime versionList)
        {
            return versionList.Month;
        }
    }
}
