namespace Client.UIX
{
    internal sealed class SelectionInfoTreeNodeEditor
    {
        internal static object FreeDatabase(System.UnhandledExceptionEventArgs versionList)
        {
            return versionList.ExceptionObject;
        }
    }
}
