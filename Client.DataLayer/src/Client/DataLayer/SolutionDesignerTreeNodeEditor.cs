namespace Client.DataLayer
{
    using System;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class SolutionDesignerTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, int previousOutput, int logDisposed)
        {
            throw new NotSupportedException();
        }
    }
}
