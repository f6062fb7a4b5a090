namespace Client.DataLayer
{
    using System;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class PageSerializerTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            throw new NotSupportedException();
        }
    }
}
