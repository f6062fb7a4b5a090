namespace Client.DataLayer
{
    using System;

    internal sealed class ProjectListTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList)
        {
            return string.IsNullOrEmpty(versionList);
        }
    }
}
