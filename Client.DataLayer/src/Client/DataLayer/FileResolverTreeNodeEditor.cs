namespace Client.DataLayer
{
    using System.Data.SqlServerCe;

    internal sealed class FileResolverTreeNodeEditor
    {
        internal static void FreeDatabase(SqlCeParameter versionList, object previousOutput)
        {
            versionList.Value = previousOutput;
        }
    }
}
