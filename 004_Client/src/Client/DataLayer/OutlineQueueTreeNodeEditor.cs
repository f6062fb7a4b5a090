namespace Client.DataLayer
{
    using System.Collections.Generic;
    using Model.Client;

    internal sealed class OutlineQueueTreeNodeEditor
    {
        internal static int FreeDatabase(IList<AspectContextFunctionType> versionList)
        {
            return versionList.Count;
        }
    }
}
