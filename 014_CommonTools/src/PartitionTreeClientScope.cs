namespace Common.Tools
{
    /// <summary>
    /// Single instance created at type initialization; readonly, so it is never replaced.
    /// </summary>
    internal sealed class PartitionTreeClientScope
    {
        // FIELDS //

        protected internal static readonly PartitionTreeClientScope versionList = new PartitionTreeClientScope();
    }
}
