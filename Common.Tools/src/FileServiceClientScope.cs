/*
 * Returns the larger of two decimals through Math.Max, so 1.20 and 1.3 give 1.3; the static
 * self-typed field stays null.
 */
using System.ComponentModel.Composition;

namespace Common.Tools
{
    internal sealed class FileServiceClientScope
    {
        internal static readonly FileServiceClientScope versionList;

        internal static decimal FreeDatabase(decimal versionList, decimal previousOutput)
        {
            return System.Math.Max(versionList, previousOutput);
        }
    }
}
