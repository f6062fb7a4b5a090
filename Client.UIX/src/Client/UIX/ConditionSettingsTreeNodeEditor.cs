namespace Client.UIX
{
    internal sealed class ConditionSettingsTreeNodeEditor
    {
        internal static string FreeDatabase(object versionList, object previousOutput, object logDisposed)
        {
            return string.Concat(versionList, previousOutput, logDisposed);
        }
    }
}
