namespace Client.DataLayer
{
    using System.Collections.Generic;
    using Model.Client;

    internal sealed class OutlineQueueTreeNodeEditor
    {
        internal static int FreeDatabase(IList<ClientPosition> versionList)
        {
            return versionList.Count;
        }
    }
}
