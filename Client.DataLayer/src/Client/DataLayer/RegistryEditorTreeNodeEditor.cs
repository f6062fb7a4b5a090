namespace Client.DataLayer
{
    using System.Data;

    internal sealed class RegistryEditorTreeNodeEditor
    {
        internal static IDataParameterCollection FreeDatabase(IDbCommand versionList)
        {
            return versionList.Parameters;
        }
    }
}
