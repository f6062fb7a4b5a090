namespace Client.UIX
{
    internal sealed class RegistryResolverTreeNodeEditor
    {
        internal static string FreeDatabase(System.Exception versionList)
        {
            return versionList.StackTrace;
        }
    }
}
