namespace Client.UIX
{
    internal sealed class DialogSerializerClientScope
    {
        internal static GarsaVik.Client.Contracts.IViewState FreeDatabase(System.Collections.Generic.IEnumerator<GarsaVik.Client.Contracts.IViewState> versionList)
        {
            return versionList.Current;
        }
    }
}
