namespace Client.UIX
{
    internal sealed class MenuTreeClientScope
    {
        internal static void ClearSymbol(System.Windows.Window versionList)
        {
            versionList.Close();
        }
    }
}
