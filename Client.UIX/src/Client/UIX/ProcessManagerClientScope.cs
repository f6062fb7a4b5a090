namespace Client.UIX
{
    internal sealed class ProcessManagerClientScope
    {
        internal static string FreeDatabase(string[] versionList)
        {
            return string.Concat(versionList);
        }
    }
}
