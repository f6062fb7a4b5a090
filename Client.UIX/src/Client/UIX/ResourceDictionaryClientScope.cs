namespace Client.UIX
{
    internal sealed class ResourceDictionaryClientScope
    {
        internal static void FreeDatabase(System.Collections.Generic.List<Client.Contracts.IViewFactory> versionList, Client.Contracts.IViewFactory previousOutput)
        {
            versionList.Add(previousOutput);
        }
    }
}
