namespace Client.DataLayer
{
    using System;

    internal sealed class ConditionSerializerTreeNodeEditor
    {
        internal static string FreeDatabase(ref bool versionList)
        {
            return versionList.ToString();
        }
    }
}
