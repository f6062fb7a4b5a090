namespace Client.DataLayer
{
    using System.Data.SqlClient;

    internal sealed class GroupLayoutTreeNodeEditor
    {
        internal static void FreeDatabase(SqlBulkCopy versionList, int previousOutput)
        {
            versionList.BatchSize = previousOutput;
        }
    }
}
