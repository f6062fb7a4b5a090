namespace Client.DataLayer
{
    using System;

    internal sealed class NodeAttributeTreeNodeEditor
    {
        internal static void FreeDatabase(IDisposable versionList)
        {
            versionList.Dispose();
        }
    }
}
