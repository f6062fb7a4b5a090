namespace Client.DataLayer
{
    using System;

    internal sealed class BuilderCollectionTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList)
        {
            return bool.Parse(versionList);
        }
    }
}
