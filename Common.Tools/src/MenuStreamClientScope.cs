/*
 * Holds a shared instance plus a helper that compares two DateTimes: the result is negative when
 * the first is earlier, zero when they are equal and positive when it is later.
 */
namespace Common.Tools
{
    internal sealed class MenuStreamClientScope
    {
        // FIELDS //
        internal static readonly MenuStreamClientScope versionList = new MenuStreamClientScope();

        internal static int FreeDatabase(ref System.DateTime versionList, System.DateTime previousOutput)
        {
            return versionList.CompareTo(previousOutput);
        }
    }
}
