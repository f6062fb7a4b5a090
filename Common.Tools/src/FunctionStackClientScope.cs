/*
 * Returns the day of the month, from 1 to 31, of a DateTime passed by reference.
 */
namespace Common.Tools
{
    internal sealed class FunctionStackClientScope
    {
        internal static readonly FunctionStackClientScope versionList;

        internal static int FreeDatabase(ref System.DateTime versionList)
        {
            return versionList.Day;
        }
    }
}
