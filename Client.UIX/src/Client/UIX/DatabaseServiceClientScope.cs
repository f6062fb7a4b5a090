namespace Client.UIX
{
    internal sealed class DatabaseServiceClientScope
    {
        internal static int FreeDatabase(System.Collections.Generic.ICollection<GarsaVik.Client.Contracts.IViewState> versionList)
        {
            return versionList.Count;
        }
    }
}
