/*
 * Holds a shared instance plus a helper that returns the absolute value of a decimal, e.g. -2.5
 * gives 2.5.
 */
namespace Common.Tools
{
    internal sealed class MenuOptionsClientScope
    {
        // FIELDS //

        internal static readonly MenuOptionsClientScope versionList = new MenuOptionsClientScope();

        internal static decimal FreeDatabase(decimal versionList)
        {
            return System.Math.Abs(versionList);
        }
    }
}
