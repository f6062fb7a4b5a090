namespace Client.DataLayer
{
    using System;
    using System.IO;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class FileInfoTreeNodeEditor
    {
        internal static MemoryStream FreeDatabase(int versionList)
        {
            throw new NotSupportedException();
        }
    }
}
