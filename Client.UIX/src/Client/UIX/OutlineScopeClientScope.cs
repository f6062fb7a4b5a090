namespace Client.UIX
{
    internal sealed class OutlineScopeClientScope
    {
        internal static System.IO.Stream FreeDatabase(System.Net.WebClient versionList, string previousOutput)
        {
            return versionList.OpenRead(previousOutput);
        }
    }
}
