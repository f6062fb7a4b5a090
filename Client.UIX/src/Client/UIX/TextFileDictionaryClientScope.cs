namespace Client.UIX
{
    internal sealed class TextFileDictionaryClientScope
    {
        internal static GarsaVik.Client.Contracts.IViewState FreeDatabase(System.Collections.Generic.IList<GarsaVik.Client.Contracts.IViewState> versionList, int previousOutput)
        {
            return versionList[previousOutput];
        }
    }
}
