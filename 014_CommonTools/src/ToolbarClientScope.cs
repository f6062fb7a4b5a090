namespace Common.Tools
{
    /// <summary>
    /// Single instance created at type initialization; readonly, so it is never replaced.
    /// </summary>
    internal sealed class ToolbarClientScope
    {
        // FIELDS //
        internal static readonly ToolbarClientScope versionList = new ToolbarClientScope();
    }
}
