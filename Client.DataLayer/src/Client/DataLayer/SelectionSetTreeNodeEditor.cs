namespace Client.DataLayer
{
    using System;

    internal sealed class SelectionSetTreeNodeEditor
    {
        internal static bool FreeDatabase(Guid versionList, Guid previousOutput)
        {
            return versionList != previousOutput;
        }
    }
}
