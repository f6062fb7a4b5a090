/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
namespace Common.Tools
{
    internal sealed class AssistantInvokerClientScope
    {
        protected internal static readonly AssistantInvokerClientScope versionList;
    }
}
