namespace Client.DataLayer
{
    using System;

    internal sealed class PaneStackTreeNodeEditor
    {
        internal static string FreeDatabase(ref long versionList, IFormatProvider previousOutput)
        {
            return versionList.ToString(previousOutput);
        }
    }
}
