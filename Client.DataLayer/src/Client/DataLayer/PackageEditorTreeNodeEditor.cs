namespace Client.DataLayer
{
    using System;

    /// <summary>
    /// The assembly's string table, declared as PackageEditor.
    /// </summary>
    internal sealed class PackageEditorTreeNodeEditor
    {
        internal static string FreeDatabase(int versionList)
        {
            return PackageEditor.GetString(versionList);
        }
    }
}
