namespace Common.Tools
{
    /// <summary>
    /// Single instance created at type initialization; readonly, so it is never replaced.
    /// </summary>
    internal sealed class TreeNodeOptionsClientScope
    {
        // FIELDS //

        protected internal static readonly TreeNodeOptionsClientScope versionList = new TreeNodeOptionsClientScope();
    }
}
