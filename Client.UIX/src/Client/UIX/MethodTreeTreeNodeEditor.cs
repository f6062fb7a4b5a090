namespace Client.UIX
{
    internal sealed class MethodTreeTreeNodeEditor
    {
        internal static string FreeDatabase(object versionList, object previousOutput)
        {
            return string.Concat(versionList, previousOutput);
        }
    }
}
