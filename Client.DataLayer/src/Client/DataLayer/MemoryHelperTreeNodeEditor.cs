namespace Client.DataLayer
{
    using System;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class MemoryHelperTreeNodeEditor
    {
        internal static int FreeDatabase(string versionList, char previousOutput)
        {
            throw new NotSupportedException();
        }
    }
}
