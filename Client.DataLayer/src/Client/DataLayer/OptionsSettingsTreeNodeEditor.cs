namespace Client.DataLayer
{
    using System.Data;

    internal sealed class OptionsSettingsTreeNodeEditor
    {
        internal static void FreeDatabase(IDbCommand versionList, string previousOutput)
        {
            versionList.CommandText = previousOutput;
        }
    }
}
