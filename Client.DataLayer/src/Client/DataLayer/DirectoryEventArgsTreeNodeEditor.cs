namespace Client.DataLayer
{
    using System;

    internal sealed class DirectoryEventArgsTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, object[] previousOutput)
        {
            return string.Format(versionList, previousOutput);
        }
    }
}
