namespace Client.DataLayer
{
    using System.IO;

    internal sealed class StoreTokenTreeNodeEditor
    {
        internal static MemoryStream FreeDatabase()
        {
            return new MemoryStream();
        }
    }
}
