/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
namespace Common.Tools
{
    internal sealed class DeviceInfoClientScope
    {
        internal static readonly DeviceInfoClientScope versionList;
    }
}
