namespace Client.DataLayer
{
    using System.Data;
    using System.Data.SqlServerCe;

    internal sealed class ProjectLoaderTreeNodeEditor
    {
        internal static int FreeDatabase(IDataParameterCollection versionList, SqlCeParameter previousOutput)
        {
            return versionList.Add(previousOutput);
        }
    }
}
