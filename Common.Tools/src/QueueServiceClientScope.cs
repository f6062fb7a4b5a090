/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class QueueServiceClientScope
    {
        // FIELDS //

        protected internal static readonly QueueServiceClientScope versionList = new QueueServiceClientScope();
    }
}
