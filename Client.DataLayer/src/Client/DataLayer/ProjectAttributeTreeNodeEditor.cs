namespace Client.DataLayer
{
    using System;
    using System.IO;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class ProjectAttributeTreeNodeEditor
    {
        internal static long FreeDatabase(Stream versionList)
        {
            throw new NotSupportedException();
        }
    }
}
