/*
 * Holds a shared instance plus a helper that tests two Guids for value equality through Equals, so
 * identical Guids give true.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;
    using Microsoft.Win32;

    internal sealed class LineLoaderClientScope
    {
        internal static readonly LineLoaderClientScope versionList = new LineLoaderClientScope();

        internal static bool FreeDatabase(ref System.Guid versionList, System.Guid previousOutput)
        {
            return versionList.Equals(previousOutput);
        }
    }
}
