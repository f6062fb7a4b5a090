/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class QueueStreamClientScope
    {
        internal static readonly QueueStreamClientScope versionList = new QueueStreamClientScope();
    }
}
