namespace Client.UIX
{
    internal sealed class DomainTypeTreeNodeEditor
    {
        internal static void FreeDatabase(GarsaVik.Common.NormeRix.NormeRix.BaseWindowWrapper versionList, string previousOutput)
        {
            versionList.Title = previousOutput;
        }
    }
}
