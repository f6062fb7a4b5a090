namespace Common.Tools
{
    /// <summary>
    /// Single instance created at type initialization; readonly, so it is never replaced.
    /// </summary>
    internal sealed class ToolbarEditorClientScope
    {
        // FIELDS //

        protected internal static readonly ToolbarEditorClientScope versionList = new ToolbarEditorClientScope();
    }
}
