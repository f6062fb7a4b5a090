namespace Client.DataLayer
{
    using System;

    internal sealed class FileScopeTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList, ref bool previousOutput)
        {
            return bool.TryParse(versionList, out previousOutput);
        }
    }
}
