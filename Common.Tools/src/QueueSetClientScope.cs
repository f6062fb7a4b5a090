/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class QueueSetClientScope
    {
        // FIELDS //

        internal static readonly QueueSetClientScope versionList = new QueueSetClientScope();
    }
}
