namespace Client.UIX
{
    internal sealed class ViewEditorTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, string previousOutput)
        {
            return System.IO.Path.Combine(versionList, previousOutput);
        }
    }
}
