namespace Client.UIX
{
    internal sealed class CommandHelperClientScope
    {
        internal static string[] FreeDatabase(string[] versionList)
        {
            return System.Linq.Enumerable.ToArray(versionList);
        }
    }
}
