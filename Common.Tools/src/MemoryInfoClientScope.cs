/*
 * Keeps one mutable static object slot, null until something is assigned.
 */
namespace Common.Tools
{
    internal sealed class MemoryInfoClientScope
    {
        // FIELDS //

        internal static object versionList;
    }
}
