namespace Client.DataLayer
{
    using System;

    internal sealed class FunctionSettingsTreeNodeEditor
    {
        internal static Type FreeDatabase(RuntimeTypeHandle versionList)
        {
            return Type.GetTypeFromHandle(versionList);
        }
    }
}
