namespace Client.DataLayer
{
    using System.Collections.Generic;

    internal sealed class PartitionTypeTreeNodeEditor
    {
        internal static int FreeDatabase(List<string> versionList)
        {
            return versionList.Count;
        }
    }
}
