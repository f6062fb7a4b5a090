namespace Client.UIX
{
    internal sealed class VectorProviderTreeNodeEditor
    {
        internal static bool FreeDatabase(ref bool? versionList)
        {
            return versionList.GetValueOrDefault();
        }
    }
}
