/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class MethodQueueClientScope
    {
        // FIELDS //

        internal static readonly MethodQueueClientScope versionList = new MethodQueueClientScope();
    }
}
