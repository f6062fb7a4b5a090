namespace Client.UIX
{
    internal sealed class MenuSiteClientScope
    {
        internal static void FreeDatabase(System.Collections.Generic.List<GarsaVik.Client.Contracts.IViewState> versionList, GarsaVik.Client.Contracts.IViewState previousOutput)
        {
            versionList.Add(previousOutput);
        }
    }
}
