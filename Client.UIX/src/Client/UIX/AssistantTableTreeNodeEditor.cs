namespace Client.UIX
{
    internal sealed class AssistantTableTreeNodeEditor
    {
        internal static string FreeDatabase(string versionList, string previousOutput)
        {
            return string.Concat(versionList, previousOutput);
        }
    }
}
