/*
 * Holds a single shared readonly instance of its own class, created when the type initialises.
 */
namespace Common.Tools
{
    using System.Collections.Concurrent;

    internal sealed class ToolbarQueueClientScope
    {
        // FIELDS //

        internal static readonly ToolbarQueueClientScope versionList = new ToolbarQueueClientScope();
    }
}
