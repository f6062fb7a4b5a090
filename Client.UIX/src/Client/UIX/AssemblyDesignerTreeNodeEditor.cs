namespace Client.UIX
{
    internal sealed class AssemblyDesignerTreeNodeEditor
    {
        internal static string FreeDatabase(ref decimal versionList, string previousOutput)
        {
            return versionList.ToString(previousOutput);
        }
    }
}
