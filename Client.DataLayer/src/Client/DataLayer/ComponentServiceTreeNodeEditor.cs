namespace Client.DataLayer
{
    using System.Text;

    internal sealed class ComponentServiceTreeNodeEditor
    {
        internal static Encoding FreeDatabase()
        {
            return Encoding.UTF8;
        }
    }
}
