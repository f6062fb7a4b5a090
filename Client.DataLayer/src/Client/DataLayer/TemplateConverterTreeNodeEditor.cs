namespace Client.DataLayer
{
    using System.Data;

    internal sealed class TemplateConverterTreeNodeEditor
    {
        internal static int FreeDatabase(IDbCommand versionList)
        {
            return versionList.ExecuteNonQuery();
        }
    }
}
