/*
 * Returns the year, from 1 to 9999, of a DateTime passed by reference; the value is only read and
 * never changed.
 */
using System.Windows;

namespace Common.Tools
{
    internal sealed class CommandOptionsClientScope
    {
        internal static readonly CommandOptionsClientScope versionList;

        internal static int FreeDatabase(ref System.DateTime versionList)
        {
            return versionList.Year;
        }
    }
}
