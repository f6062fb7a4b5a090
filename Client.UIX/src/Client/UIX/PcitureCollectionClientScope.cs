namespace Client.UIX
{
    internal sealed class PcitureCollectionClientScope
    {
        internal static bool FreeDatabase(System.DateTime versionList, System.DateTime previousOutput)
        {
            return versionList > previousOutput;
        }
    }
}
