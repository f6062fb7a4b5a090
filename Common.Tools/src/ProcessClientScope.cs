/*
 * Holds a shared instance plus a helper that reports whether a nullable decimal holds a value;
 * null gives false, while 0 gives true.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    internal sealed class ProcessClientScope
    {
        // FIELDS //

        internal static readonly ProcessClientScope versionList = new ProcessClientScope();

        internal static bool FreeDatabase(ref decimal? versionList)
        {
            return versionList.HasValue;
        }
    }
}
