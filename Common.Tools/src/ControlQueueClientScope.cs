/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
namespace Common.Tools
{
    internal sealed class ControlQueueClientScope
    {
        protected internal static readonly ControlQueueClientScope versionList;
    }
}
