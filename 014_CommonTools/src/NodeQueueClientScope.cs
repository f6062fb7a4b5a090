namespace Common.Tools
{
    /// <summary>
    /// Readonly static instance created once at type initialization and shared by all callers.
    /// </summary>
    internal sealed class NodeQueueClientScope
    {
        // FIELDS //

        internal static readonly NodeQueueClientScope versionList = new NodeQueueClientScope();
    }
}
