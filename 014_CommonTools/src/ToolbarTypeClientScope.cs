namespace Common.Tools
{
    /// <summary>
    /// Single instance created at type initialization; readonly, so it is never replaced.
    /// </summary>
    internal sealed class ToolbarTypeClientScope
    {
        // FIELDS //

        internal static readonly ToolbarTypeClientScope versionList = new ToolbarTypeClientScope();
    }
}
