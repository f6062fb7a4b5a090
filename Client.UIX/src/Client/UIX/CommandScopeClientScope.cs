namespace Client.UIX
{
    internal sealed class CommandScopeClientScope
    {
        internal static string FreeDatabase(string versionList)
        {
            return System.IO.Path.GetFullPath(versionList);
        }
    }
}
