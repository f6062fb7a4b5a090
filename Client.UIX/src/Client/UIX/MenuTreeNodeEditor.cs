namespace Client.UIX
{
    internal sealed class MenuTreeNodeEditor
    {
        internal static System.Net.WebClient FreeDatabase()
        {
            return new System.Net.WebClient();
        }
    }
}
