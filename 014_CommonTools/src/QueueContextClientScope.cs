namespace Common.Tools
{
    /// <summary>
    /// Single instance created at type initialization; readonly, so it is never replaced.
    /// </summary>
    internal sealed class QueueContextClientScope
    {
        // FIELDS //

        internal static readonly QueueContextClientScope versionList = new QueueContextClientScope();
    }
}
