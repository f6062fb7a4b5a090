namespace Client.UIX
{
    internal sealed class ViewSiteClientScope
    {
        internal static System.InvalidOperationException FreeDatabase(string versionList)
        {
            return new System.InvalidOperationException(versionList);
        }
    }
}
