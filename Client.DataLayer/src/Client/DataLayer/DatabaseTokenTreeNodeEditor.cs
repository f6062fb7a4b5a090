namespace Client.DataLayer
{
    using System;

    internal sealed class DatabaseTokenTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList)
        {
            return Convert.ToBoolean(versionList);
        }
    }
}
