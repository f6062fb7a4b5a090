namespace Client.DataLayer
{
    using System.Threading.Tasks;

    internal sealed class StreamOptionsTreeNodeEditor
    {
        internal static IChart FreeDatabase(Task<IChart> versionList)
        {
            return versionList.Result;
        }
    }
}
