namespace Client.DataLayer
{
    using System;
    using System.IO;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class MethodConverterTreeNodeEditor
    {
        internal static void FreeDatabase(Stream versionList, long previousOutput)
        {
            throw new NotSupportedException();
        }
    }
}
