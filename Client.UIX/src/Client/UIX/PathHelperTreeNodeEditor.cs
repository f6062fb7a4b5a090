namespace Client.UIX
{
    internal sealed class PathHelperTreeNodeEditor
    {
        internal static object FreeDatabase(System.UnhandledExceptionEventArgs versionList)
        {
            return versionList.ExceptionObject;
        }
    }
}
