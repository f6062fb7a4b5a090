/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class QueueTableClientScope
    {
        // FIELDS //

        internal static readonly QueueTableClientScope versionList = new QueueTableClientScope();
    }
}
