namespace Client.DataLayer
{
    using System;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class ConfigEditorTreeNodeEditor
    {
        internal static char FreeDatabase(string versionList, int previousOutput)
        {
            throw new NotSupportedException();
        }
    }
}
