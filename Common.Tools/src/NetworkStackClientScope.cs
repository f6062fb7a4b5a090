/*
 * Holds one static System.Timers.Timer slot, null until something is assigned.
 */
namespace Common.Tools
{
    internal sealed class NetworkStackClientScope
    {
        // FIELDS //
        internal static System.Timers.Timer versionList;
    }
}
