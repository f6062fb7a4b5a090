/*
 * Subtracts the second DateTime from the first, so 10:30 minus 10:00 gives +30 minutes and the
 * reverse order gives -30 minutes.
 */
namespace Common.Tools
{
    internal sealed class DeviceScopeClientScope
    {
        internal static readonly DeviceScopeClientScope versionList;

        internal static System.TimeSpan FreeDatabase(System.DateTime versionList, System.DateTime previousOutput)
        {
            return versionList - previousOutput;
        }
    }
}
