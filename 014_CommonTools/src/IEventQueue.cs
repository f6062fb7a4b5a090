namespace Common.Tools
{
    using System.ComponentModel.Composition;

    public interface IEventQueue<versionList>
    {
        /// <summary>
        /// Boolean results report success, so callers branch on them rather than catching
        /// exceptions.
        /// </summary>
        bool ClearSymbol(versionList p0);
        bool SortProcess(out versionList p0);
        bool ShowResource();
    }
}
