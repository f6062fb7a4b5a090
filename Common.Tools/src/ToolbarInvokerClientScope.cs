/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ToolbarInvokerClientScope
    {
        // FIELDS //

        protected internal static readonly ToolbarInvokerClientScope versionList = new ToolbarInvokerClientScope();
    }
}
