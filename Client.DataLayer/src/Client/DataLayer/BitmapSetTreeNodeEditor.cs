namespace Client.DataLayer
{
    using System.Collections.Generic;

    internal sealed class BitmapSetTreeNodeEditor
    {
        internal static string FreeDatabase(List<string> versionList, int previousOutput)
        {
            return versionList[previousOutput];
        }
    }
}
