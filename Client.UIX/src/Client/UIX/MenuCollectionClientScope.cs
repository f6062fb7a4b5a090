namespace Client.UIX
{
    internal sealed class MenuCollectionClientScope
    {
        internal static int FreeDatabase(string versionList, char previousOutput)
        {
            return versionList.IndexOf(previousOutput);
        }
    }
}
