namespace Client.UIX
{
    internal sealed class ResourceTreeTreeNodeEditor
    {
        internal static System.Windows.Application FreeDatabase()
        {
            return System.Windows.Application.Current;
        }
    }
}
