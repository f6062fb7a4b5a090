namespace Client.DataLayer
{
    using System;
    using System.IO;
    using System.IO.Compression;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class ProjectTreeNodeEditor
    {
        internal static DeflateStream FreeDatabase(Stream versionList, CompressionMode previousOutput)
        {
            throw new NotSupportedException();
        }
    }
}
