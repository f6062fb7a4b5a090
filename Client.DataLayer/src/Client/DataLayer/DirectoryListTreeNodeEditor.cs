namespace Client.DataLayer
{
    using System.Globalization;

    internal sealed class DirectoryListTreeNodeEditor
    {
        internal static CultureInfo FreeDatabase()
        {
            return CultureInfo.InvariantCulture;
        }
    }
}
