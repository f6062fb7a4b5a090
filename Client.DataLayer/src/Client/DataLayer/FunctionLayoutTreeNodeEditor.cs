namespace Client.DataLayer
{
    using System.ComponentModel;

    internal sealed class FunctionLayoutTreeNodeEditor
    {
        internal static string FreeDatabase(PropertyDescriptor versionList)
        {
            return versionList.Name;
        }
    }
}
