namespace Client.UIX
{
    internal sealed class ReferenceInvokerTreeNodeEditor
    {
        internal static System.Type FreeDatabase(System.RuntimeTypeHandle versionList)
        {
            return System.Type.GetTypeFromHandle(versionList);
        }
    }
}
