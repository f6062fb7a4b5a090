namespace Client.UIX
{
    internal sealed class AssistantContextClientScope
    {
        internal static System.Collections.Generic.IEnumerator<GarsaVik.Client.Contracts.IViewState> FreeDatabase(System.Collections.Generic.IEnumerable<GarsaVik.Client.Contracts.IViewState> versionList)
        {
            return versionList.GetEnumerator();
        }
    }
}
