namespace Client.UIX
{
    internal sealed class SelectionConverterTreeNodeEditor
    {
        internal static System.Windows.Threading.Dispatcher ClearSymbol(System.Windows.Application versionList)
        {
            return versionList.Dispatcher;
        }
    }
}
