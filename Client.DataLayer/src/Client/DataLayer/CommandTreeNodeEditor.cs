namespace Client.DataLayer
{
    using System;

    internal sealed class CommandTreeNodeEditor
    {
        internal static Guid FreeDatabase(string versionList)
        {
            return new Guid(versionList);
        }
    }
}
