namespace Client.UIX
{
    internal sealed class ToolboxResolverClientScope
    {
        internal static string FreeDatabase()
        {
            return System.IO.Path.GetTempPath();
        }
    }
}
