namespace Client.UIX
{
    internal sealed class ControlOptionsTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, object previousOutput, object logDisposed)
        {
            return string.Format(versionList, previousOutput, logDisposed);
        }
    }
}
