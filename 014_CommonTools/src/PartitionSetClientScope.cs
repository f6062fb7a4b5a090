namespace Common.Tools
{
    /// <summary>
    /// One shared instance, built when the type is first used and never reassigned.
    /// </summary>
    internal sealed class PartitionSetClientScope
    {
        // FIELDS //

        protected internal static readonly PartitionSetClientScope versionList = new PartitionSetClientScope();
    }
}
